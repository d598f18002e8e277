/*
 * Shared single instance of SpFlowApprovedBase for this workflow kind; all behavior is inherited.
 */
namespace TelleLia.WorkFlow
{
    public class SpFlowApprovedCheck : SpFlowApprovedBase
    {
        /// <summary>
        /// Private, so Instance is the only object.
        /// </summary>
        private SpFlowApprovedCheck() { }

        public static SpFlowApprovedCheck Instance
        {
            get { return instance; }
        }

        private static readonly SpFlowApprovedCheck instance = new SpFlowApprovedCheck();
    }
}
