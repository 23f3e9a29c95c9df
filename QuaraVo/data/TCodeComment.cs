/*
 * Plain record pairing an Id, a TypeId and a CodeId with a raw byte array, Comment, that holds
 * returned data.
 */
namespace QuaraVo.data
{
    public class TCodeComment
    {

        private int _Id;
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _TypeId;
        public int TypeId
        {
            get { return _TypeId; }
            set { _TypeId = value; }
        }

        private int _CodeId;
        /// <summary>
        /// 代码序列
        /// </summary>
        public int CodeId
        {
            get { return _CodeId; }
            set { _CodeId = value; }
        }

        /// <summary>
        /// The array is stored and returned by reference, so changes made through either side are
        /// shared.
        /// </summary>
        private byte[] _Comment;
        /// <summary>
        /// 返回数据
        /// </summary>
        public byte[] Comment
        {
            get { return _Comment; }
            set { _Comment = value; }
        }




    }
}
