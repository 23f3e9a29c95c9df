/*
 * A serial port whose Dispose first disposes the base class's private internal stream, found
 * through reflection and ignoring any exception it throws, and then runs normal SerialPort
 * disposal.
 */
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
            FieldInfo field = typeof(SerialPort).GetField("internalSerialStream", BindingFlags.NonPublic | BindingFlags.Instance);
            // If the reflection lookup finds no field or the field is null, only base.Dispose
            // runs.
            Stream st = field == null ? null : (Stream)field.GetValue(this);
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
