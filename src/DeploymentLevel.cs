/*
 * Deployment tiers as 16-bit codes, numbered from 1 with no zero member.
 */
using System;

namespace DrariVan.Lic
{
    public enum DeploymentLevel : Int16
    {   
        BRONZE      = 1,
        GOLD        = 2,
        PLATINUM    = 3
    }
}
