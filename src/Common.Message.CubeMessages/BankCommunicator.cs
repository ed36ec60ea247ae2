/*
 * Plain data holder with no serialization attributes and no behavior; every member is a public
 * auto-property.
 */
using Framework.Definitions;
using System;
using System.Collections.Generic;

namespace Common.Message.CubeMessages
{
    public class BankCommunicator
    {
        public Int64 Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Starts null, because no list is created here, so callers must assign one before adding
        /// host ids.
        /// </summary>
        public List<int> HostsOrderPOS { get; set; }
        public List<int> HostsOrderEcommerce { get; set; }
        public DateTime InsertionDate { get; set; }


    }
}
