/*
 * Day is 1, so Week, Month and Custom follow as 2, 3 and 4.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public enum DurationType
    {
        Day = 1,
        Week,
        Month,
        Custom
    }
}
