using System;
using System.Reflection;
using System.IO.Ports;
using System.IO;

namespace DriveCommuncation
{
    public class MyCommPort : SerialPort
    {
        public MyCommPort(String name) : base(name)
        {

        }
        protected override void Dispose(bool disposing)
        {
            //https://stackoverflow.com/questions/7170255/stream-cannot-be-disposed-more-than-once 
            Stream st = (Stream)(typeof(SerialPort).GetField("internalSerialStream", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this));
            if (st != null)
            {
                try
                {
                    st.Dispose();
                }
                catch { }

            }

            base.Dispose(disposing);
        }
    }
}
