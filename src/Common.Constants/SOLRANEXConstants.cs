namespace Common.Constants
{
    public static class SOLRANEXConstants
    {
        /// <summary>
        /// appSettings key: true when batch reads go to a replica through the "Cube2Batch" connection string.
        /// </summary>
        public const string IsReplication = "IsReplication";
    }
}
