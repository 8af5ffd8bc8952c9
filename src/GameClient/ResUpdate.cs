/*
 * Holds five integer counters named as a resource update's version, file counts and byte sizes,
 * all zero after construction.
 */
namespace GameClient
{
    public class ResUpdate
    {
        // Version
        public int Version { get; set; }
        // TotalNum
        public int TotalNum { get; set; }
        // CurNum
        public int CurNum { get; set; }
        // TotalSize
        public int TotalSize { get; set; }
        // CurSize
        public int CurSize { get; set; }

        public ResUpdate()
        {
            Version = 0;
            TotalNum = 0;
            CurNum = 0;
            TotalSize = 0;
            CurSize = 0;
        }
    }
}
