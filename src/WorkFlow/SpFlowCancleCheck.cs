/*
 * Shared single instance of SpFlowCancleBase for this workflow kind, with all behavior inherited.
 */
namespace TelleLia.WorkFlow
{
    public class SpFlowCancleCheck : SpFlowCancleBase
    {
        /// <summary>
        /// Private, so Instance is the only object.
        /// </summary>
        private SpFlowCancleCheck() { }

        public static SpFlowCancleCheck Instance
        {
            get { return instance; }
        }

        private static readonly SpFlowCancleCheck instance = new SpFlowCancleCheck();
    }
}
