/// <summary>
/// Option's order matches OptionMarks, which UIController.SetOptionsUI indexes the same way.
/// </summary>
public enum Option { music, soundeffect, icelevel, endless, wind }

public enum Game { OnePlayer, TwoPlayer }

public enum Player { right, left }

public enum WindLevel { Level1, Level2, Level3, Level4, Level5 }

public enum WindDirection { Left, Right }

public enum NativeAdTemplate { Yellow, Blue }
