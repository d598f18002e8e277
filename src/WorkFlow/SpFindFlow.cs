/*
 * Exposes one shared SpFindFlow object through Instance; its private constructor prevents other
 * instances.
 */
namespace TelleLia.WorkFlow
{
    public class SpFindFlow: SpFindFlowBase
    {
        private static readonly SpFindFlow instance = new SpFindFlow();
        private SpFindFlow(){}

        public static SpFindFlow Instance
        {
            get { return instance; }
        }
    }
}
