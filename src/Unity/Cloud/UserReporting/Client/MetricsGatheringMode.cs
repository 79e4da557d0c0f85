/*
 * Three metrics gathering modes; Automatic, at zero, is the default value.
 */
using Unity.Cloud.UserReporting.Plugin.SimpleJson;

namespace Unity.Cloud.UserReporting.Client
{
    public enum MetricsGatheringMode
    {
        Automatic,

        Manual,

        Disabled
    }
}
