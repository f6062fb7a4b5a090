/*
 * A serializable exception type whose four constructors pass their arguments straight to
 * System.Exception, adding no fields or behavior.
 */
using System;
using System.Runtime.Serialization;

namespace DBScriptExecutor
{
  [Serializable]
  public class ExecutorExeption : Exception
  {
    public ExecutorExeption()
    {
    }

    public ExecutorExeption(string versionList)
      : base(versionList)
    {
    }

    /// <summary>
    /// Deserialization constructor that rebuilds the exception from versionList and previousOutput,
    /// matching the [Serializable] attribute.
    /// </summary>
    public ExecutorExeption(SerializationInfo versionList, StreamingContext previousOutput)
      : base(versionList, previousOutput)
    {
    }

    public ExecutorExeption(string versionList, Exception previousOutput)
      : base(versionList, previousOutput)
    {
    }
  }
}
