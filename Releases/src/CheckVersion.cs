/*
 * Holds a four-part version number, read from the server's version document or from the running
 * application, so the two can be compared.
 */
namespace Releases
{
    public struct CheckVersion
    {
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Build { get; set; }
        public int Rev { get; set; }

        public CheckVersion(int major, int minor, int build, int rev)
        {
            this.Major = major;
            this.Minor = minor;
            this.Build = build;
            this.Rev = rev;
        }
    }
}
