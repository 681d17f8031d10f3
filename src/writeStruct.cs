/*
 * Carries the form's entries to writeConfiguration as one value: strings hold raw control text,
 * SpeedLimit the numeric box's 0–250 value.
 */
namespace WindowsFormsApplication1
{
    struct writeStruct
    {
        public string PDSR;
        public string ServerName;
        public string ServerPort;
        public string APN;
        public string GPRSUser;
        public string GPRSPass;
        public string Protocol;
        public string ContactNumber1;
        public decimal SpeedLimit;
    }
}
