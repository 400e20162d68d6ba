using System;
using System.Runtime.Serialization;

/// <summary>
/// Lets the binary fields of a save file hold only the types that DataModel.SaveGame writes into
/// them. Any other type stops the load.
/// </summary>
public class SaveBinder : SerializationBinder {

	private static readonly Type[] savedTypes = { typeof(Costume), typeof(DataCostume), typeof(PlayerStock), typeof(EventTicket), typeof(DateTime) };

	public override Type BindToType(string assemblyName, string typeName) {
		foreach (Type savedType in savedTypes) {
			if (savedType.FullName == typeName) {
				return savedType;
			}
		}
		throw new SerializationException("A save file may not hold " + typeName);
	}
}
