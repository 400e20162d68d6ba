/// <summary>
/// The rows of the options panel, in the order of the optionID strings "0" to "3".
/// </summary>
public enum optionIndex {FULLSCREEN, RESOLUTION, MUSIC, SOUND};
