/*
 * Deployment model codes as 32-bit values; only one member is defined.
 */
using System;

namespace DrariVan.Lic
{
    public enum DeploymentModel : Int32
    {
        IMAGE_GEAR_NODE_LOCKED  = 1
    }
}
