/// <summary>
/// Target of `using Debug = Debugger;` in T3GroupCheck, which logs nothing.
/// </summary>
public static class Debugger
{
}
