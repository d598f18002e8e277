/*
 * Shared single instance of SpFlowUnCheckBase for this workflow kind, with all behavior inherited.
 */
namespace TelleLia.WorkFlow
{
    public class SpFlowUnCheckCheck : SpFlowUnCheckBase
    {
        /// <summary>
        /// Private, so Instance is the only object.
        /// </summary>
        private SpFlowUnCheckCheck() { }

        public static SpFlowUnCheckCheck Instance
        {
            get { return instance; }
        }

        private static readonly SpFlowUnCheckCheck instance = new SpFlowUnCheckCheck();
    }
}
