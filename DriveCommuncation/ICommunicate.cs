namespace DriveCommuncation
{
    /// <summary>
    /// Every member except Read returns an int whose values this interface leaves undefined.
    /// </summary>
    public interface ICommunicate
    {
        /// <summary> 
        /// Serial port open 
        /// </summary> 
        int Connect();

        /// <summary> 
        /// Serial port close 
        /// </summary> 
        int DisConnect();

        /// <summary> 
        /// Serial port writing instruction 
        /// </summary> 
        /// <param name="data">data</param> 
        int Write(byte[] data, int type);

        /// <summary> 
        /// Serial port reading 
        /// </summary> 
        /// <param name="count">requested byte count</param> 
        byte[] Read(int count, int type);

        /// <summary>
        /// The interface fixes neither the number nor the units of these timeout values.
        /// </summary>
        int SetTimeOut(int[] timeout);
    }

}
