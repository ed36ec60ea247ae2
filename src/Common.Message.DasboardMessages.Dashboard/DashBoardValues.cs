/*
 * A name paired with one decimal figure, marked [Serializable] so it can be binary-serialized.
 */
using System;

namespace Common.Message.DasboardMessages.Dashboard
{
    [Serializable]
    public class DashBoardValues
    {
        public String ElementName { get; set; }
        public decimal Value { get; set; }
    }
}
