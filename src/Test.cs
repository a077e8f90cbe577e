/// <summary>
/// Parameterless delegate returning bool, named DLTest.
/// </summary>
public delegate bool DLTest();
