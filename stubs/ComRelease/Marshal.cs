// Stand-in for System.Runtime.InteropServices.Marshal as the project's files call it. Under Mono,
// Marshal.ReleaseComObject throws "Value must be a Com object." for any object that is not a COM
// object, and the Lotus Notes and Redemption objects here are managed stand-ins, so every export
// loop would end at its first release. Code in namespace PrinoVex.MailMigration finds this class
// before its "using System.Runtime.InteropServices"; every member forwards to the real Marshal,
// except that releasing a non-COM object does nothing.
using System;

namespace PrinoVex.MailMigration
{
    public static class Marshal
    {
        #region COM release
        public static int ReleaseComObject(object p_objCom)
        {
            if (!System.Runtime.InteropServices.Marshal.IsComObject(p_objCom))
                return 0;
            return System.Runtime.InteropServices.Marshal.ReleaseComObject(p_objCom);
        }
        #endregion

        #region BSTR
        public static IntPtr StringToBSTR(string p_strValue)
        {
            return System.Runtime.InteropServices.Marshal.StringToBSTR(p_strValue);
        }

        public static string PtrToStringBSTR(IntPtr p_ptrBstr)
        {
            return System.Runtime.InteropServices.Marshal.PtrToStringBSTR(p_ptrBstr);
        }

        public static void FreeBSTR(IntPtr p_ptrBstr)
        {
            System.Runtime.InteropServices.Marshal.FreeBSTR(p_ptrBstr);
        }
        #endregion
    }
}
