/*
 * Support tiers as 16-bit codes from 1; no member is zero.
 */
using System;

namespace DrariVan.Lic
{
    public enum SupportLevel : Int16
    {   
        PRIMARY   = 1,
        PREFERRED = 2,
        PREMIER   = 3
    }
}
