using System;

namespace Common.Tools
{
  /// <summary>
  /// 设置程序集的扩展信息。
  /// </summary>
  internal class AssemblyInfoAttribute : Attribute 
  {
    #region Methods (1)

    // Public Methods (1)

    /// <summary>
    /// 构造函数，指定值。
    /// </summary>
    /// <param name="str">扩展信息。</param>
    public AssemblyInfoAttribute(string str)
    {
    }

    #endregion Methods
  }
}
