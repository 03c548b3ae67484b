namespace Syncfusion.DashboardService.DashboardWidgets
{
        /// <summary>
        /// The Three Scales present in the ScaleBar.
        /// </summary>
        public enum ScaleBarColor
        {
            /// <summary>
            /// Three Color comes in the ScaleBar.
            /// </summary>
            ThreeScaleColor,

            /// <summary>
            /// Five Color comes in the ScaleBar.
            /// </summary>
            FiveScaleColor,

            /// <summary>
            /// Seven Color comes in the ScaleBar.
            /// </summary>
            SevenScaleColor,

            /// <summary>
            /// Nine Color comes in the ScaleBar.
            /// </summary>
            NineScaleColor
        }
}
