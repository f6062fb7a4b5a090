using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using GarsaVik.Common.Infrastructure.Interfaces.History;

namespace Common.Tools
{
  /// <summary>
  ///   表示 K 线的键。
  /// </summary>
  [SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
  [DebuggerDisplay("Key: Type:{Period}, Started:{StartTime}")]
  public sealed class BarKey: IEquatable<BarKey>, IComparable<BarKey>
  {
    private readonly int hashCode;

    private BarPeriod period;

    private DateTime startTime;

    private int periodCount;

    /// <summary>
    ///   使用指定的 K 线初始化一个新的 <see cref="BarKey" /> 类的实例。
    /// </summary>
    /// <param name="period"> K 线周期类型。 </param>
    /// <param name="startTime">
    ///   K 线开始时间。
    /// </param>
    /// <param name="barCount"> K 线个数。 </param>
    /// <exception cref="ArgumentOutOfRangeException">
    ///   <paramref name="startTime" /> 与 <paramref name="period" /> 不匹配。
    /// </exception>
    public BarKey(BarPeriod period, System.DateTime startTime, int barCount = 1)
    {
      // startTime must sit on a period boundary. Minute keys need a zero value from the first
      // check, Hour keys need the first two checks to be zero, and Daily keys need the third check
      // to be zero.
      if ((period == BarPeriod.Minute && AssistantSettingsClientScope.FreeDatabase(ref startTime) != 0) ||
          (period == BarPeriod.Hour &&
           (AssistantSettingsClientScope.FreeDatabase(ref startTime) != 0 || DomainScopeClientScope.FreeDatabase(ref startTime) != 0)) ||
          (period == BarPeriod.Daily && (OutlineCollectionClientScope.FreeDatabase(ref startTime) != 0)))
      {
        throw new ArgumentOutOfRangeException("startTime", startTime, "<BarKey>初始化参数\"开始时间\"不是有效标识，不满足条件。");
      }

      Period = period;
      StartTime = startTime;
      // barCount is not range-checked, so zero or negative counts are stored as given.
      PeriodCount = barCount;
      // The hash covers only StartTime and Period, not PeriodCount. Keys that differ only in count
      // therefore share a hash, but Equals still tells them apart.
      this.hashCode = StartTime.GetHashCode() ^ MethodSettingsClientScope.FreeDatabase(Period);
    }
    #region 属性(3)

    /// <summary>
    ///   获取 K 线周期类型。
    /// </summary>
    /// <value> K 线周期类型。 </value>
    public BarPeriod Period
    {
      get
      {
        return period;
      }
      private set
      {
        period = value;
      }
    }

    /// <summary>
    ///   获取 K 线开始时间。
    /// </summary>
    /// <value> K 线开始时间。 </value>
    public DateTime StartTime
    {
      get
      {
        return startTime;
      }
      private set
      {
        startTime = value;
      }
    }

    /// <summary>
    ///   获取 K 线个数。
    /// </summary>
    /// <value> K 线个数。 </value>
    public int PeriodCount
    {
      get
      {
        return periodCount;
      }
      private set
      {
        periodCount = value;
      }
    }
    #endregion

    #region 方法
    #region Private

    /// <summary>
    /// The ordering is by start time first, then by count, then by period type. The first
    /// difference decides the result.
    /// </summary>
    private int CompareCore(System.DateTime otherStartTime, BarPeriod otherPeriod, int otherPeriodCount = 1)
    {
      int result;
      System.DateTime start = StartTime;
      result = MenuStreamClientScope.FreeDatabase(ref start, otherStartTime);
      if (result != 0)
      {
        return result;
      }

      int count = PeriodCount;
      int countResult = StoreLoaderClientScope.FreeDatabase(ref count, otherPeriodCount);
      if (countResult != 0)
      {
        return countResult;
      }

      return ComponentTreeClientScope.FreeDatabase(Period, otherPeriod);
    }
    #endregion

    #region IComparable<K> 成员

    /// <summary>
    ///   对当前对象与另一个同类型对象进行排序。
    /// </summary>
    /// <param name="other"> 与此对象进行比较的第二个对象。 </param>
    /// <returns> 表示要比较的两个对象的顺序的值。 </returns>
    public int CompareTo(BarKey other)
    {
      // A null other sorts before this key, so the result is 1.
      if (DiskResolverClientScope.FreeComponent(other, DomainManagerClientScope.versionList))
      {
        return 1;
      }

      if (DiskResolverClientScope.FreeComponent(this, other))
      {
        return 0;
      }

      int result = CompareCore(other.StartTime, other.Period, other.PeriodCount);

      return result;
    }

    /// <summary>
    ///   返回表示当前键的字符串。
    /// </summary>
    /// <returns> 表示当前键的字符串。 </returns>
    public override string ToString()
    {
      return ActionInvokerClientScope.FreeDatabase("\"类型\"：{0}，\"开始时间\"：{1}，\"个数\"：{2}", Period, StartTime, PeriodCount);
    }
    #endregion

    #region IEquatable<K> 成员
    /// <summary>
    ///   获取一个值，该值指示此 <see cref="BarKey" /> 实例是否等于指定的键。
    /// </summary>
    /// <param name="other"> 另一个键。 </param>
    /// <returns> 如果 <paramref name="other" /> 与此实例相等，则为 true；否则为 false。 </returns>
    public bool Equals(BarKey other)
    {
      if (DiskResolverClientScope.FreeComponent(other, DomainManagerClientScope.versionList))
      {
        return false;
      }

      if (FormSerializerClientScope.FreeDatabase(this, other))
      {
        return true;
      }

      // Equality means CompareCore returns zero, so it stays consistent with CompareTo.
      int result = CompareCore(other.StartTime, other.Period, other.PeriodCount);

      return result == 0;
    }
    #endregion

    #region Public

    /// <summary>
    ///   获取一个值，该值指示此 <see cref="BarKey" /> 实例是否等于指定的对象。
    /// </summary>
    /// <param name="obj"> 一个对象。 </param>
    /// <returns> 如果 <paramref name="obj" /> 是一个相等的 <see cref="BarKey" />，则为 true；否则为 false。 </returns>
    public override bool Equals(object obj)
    {
      BarKey other = GroupInfoClientScope.FreeComponent(obj);

      // Only a non-null, converted key reaches the typed Equals. Any other object compares as
      // unequal.
      if (PaneManagerClientScope.FreeComponent(other, DomainManagerClientScope.versionList))
      {
        return Equals(other);
      }

      return false;
    }
    /// <summary>
    ///   返回此实例的哈希代码。
    /// </summary>
    /// <returns> <see cref="int" /> 形式的 32 位有符号整数哈希代码。 </returns>
    public override int GetHashCode()
    {
      return hashCode;
    }
    #endregion
    #endregion

    #region 运算符重载(2)

    /// <summary>
    ///   判定两个 <see cref="BarKey" /> 键是否相等。
    /// </summary>
    /// <param name="left"> 第一个键对象。 </param>
    /// <param name="right"> 第二个键对象。 </param>
    /// <returns> 如果 <paramref name="left" /> 等于 <paramref name="right" />，则为 true；否则为 false。 </returns>
    public static bool AreEqual(BarKey left, BarKey right)
    {
      return DeploymentStreamClientScope.FreeDatabase(left, right);
    }

    /// <summary>
    ///   判定两个 <see cref="BarKey" /> 键是否不相等。
    /// </summary>
    /// <param name="left"> 第一个键对象。 </param>
    /// <param name="right"> 第二个键对象。 </param>
    /// <returns> 如果 <paramref name="left" /> 不等于 <paramref name="right" />，则为 true；否则为 false。 </returns>
    public static bool AreNotEqual(BarKey left, BarKey right)
    {
      return !DeploymentStreamClientScope.FreeDatabase(left, right);
    }
    #endregion
  }
}
