namespace Client.Contracts
{
    public sealed class ApplicationExitInfo
    {
private int _exitCode;
/// <summary>
/// Exit code carried with the exit event.
/// </summary>
public ApplicationExitInfo(int exitCode)
{
 ExitCode = exitCode;
}
public int ExitCode
{
 get
 {
  return _exitCode;
 }
 private set
 {
  _exitCode = value;
 }
}
}
}
