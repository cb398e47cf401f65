using System;
using System.Security.Cryptography;
using System.Text;

namespace RALVINIXGuardian
{
    public class ServiceCardOperator
    {
        /// <summary>
        /// The device ID: taken from this computer's name, so it is the same on every start.
        /// </summary>
        public uint UID = BitConverter.ToUInt32(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName)), 0);

        public readonly int WORKING_MODE_WRITER = 1;

        public DBOperator dbOperator = new DBOperator();
    }
}
