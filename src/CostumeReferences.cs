/// <summary>
/// Listed by DataModel.costumeRefs; nothing reads one.
/// </summary>
public class CostumeReferences {
}
