namespace Client.Contracts
{
    public sealed class CommandType
    {
private int _exitCode;
/// <summary>
/// Exit code carried with the exit event.
/// </summary>
public CommandType(int exitCode)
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
