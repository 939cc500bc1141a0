/*
 * Pool kinds as 32-bit codes; All is zero, so default(PoolType) equals All.
 */
using System;

namespace DrariVan.Lic
{
    public enum PoolType : Int32
    {
        All = 0,
        Unknown = 1,
        NodeLocked = 2,
        OEM = 3,
        ALFNodeLocked = 4,
        ALFOEM = 5,
        ULFNodeLocked = 6,
        ULFOEM = 7
    }
}
