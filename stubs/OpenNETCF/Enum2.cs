// Stand-in for OpenNETCF's Enum2 (the Smart Device Framework's enum helpers for the
// Compact Framework, which lacked Enum.GetValues): here the full framework does the work.
using System;

namespace OpenNETCF
{
    public static class Enum2
    {
        public static Array GetValues(Type enumType)
        {
            return Enum.GetValues(enumType);
        }
    }
}
