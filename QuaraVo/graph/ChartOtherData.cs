/*
 * Carries the chart's stop mode, which the constructor sets to 0; getString writes it as plain
 * decimal text.
 */
namespace QuaraVo.graph
{
   public class ChartOtherData
    {

        private int _StopModel;

        public int StopModel
        {
            get { return _StopModel; }
            set { _StopModel = value; }
        }

        public ChartOtherData()
        {
            StopModel = 0;
        }

        public string getString()
        {
            return string.Format("{0}", this.StopModel);
        }

    }
}
