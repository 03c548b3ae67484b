namespace Syncfusion.Dashboard.Base.Engine
{
    /// <summary>
    /// How much of a widget's rows the engine fetches: rows <see cref="StartIndex"/> to
    /// <see cref="EndIndex"/> (counted from 1) when <see cref="IsMinimalData"/> is set, or the
    /// rows through the engine's server-mode provider when <see cref="RestrictDataFetch"/> is set.
    /// </summary>
    public class MinimalDataSetting
    {
        public bool IsMinimalData { get; set; }

        public int StartIndex { get; set; }

        public int EndIndex { get; set; }

        public bool RestrictDataFetch { get; set; }
    }
}
