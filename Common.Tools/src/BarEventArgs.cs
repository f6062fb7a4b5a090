using System;
using GarsaVik.Common.Infrastructure.Interfaces.History;

namespace Common.Tools
{
  /// <summary>
  ///   为 Bar 数据更新事件提供数据。
  /// </summary>
  /// <typeparam name="TBar"> Bar 数据类型。 </typeparam>
  public sealed class BarEventArgs<TBar> : EventArgs
    where TBar : IBuildingBar
  {
    private TBar affectedBar;

    /// <summary>
    ///   使用受影响的 Bar 数据初始化一个新的实例。
    /// </summary>
    /// <param name="affectedBar"> 受影响的 Bar 数据。 </param>
    /// <exception cref="ArgumentNullException"> <paramref name="affectedBar" /> 为 <see langword="null" />。 </exception>
    public BarEventArgs(TBar affectedBar)
    {
      // A null bar is rejected, so handlers can always rely on AffectedBar being set.
      if (affectedBar == null)
      {
        throw new ArgumentNullException("affectedBar");
      }

      AffectedBar = affectedBar;
    }

    /// <summary>
    ///   获取受影响的 Bar 数据。
    /// </summary>
    public TBar AffectedBar
    {
      get
      {
        return affectedBar;
      }
      private set
      {
        affectedBar = value;
      }
    }
  }
}
