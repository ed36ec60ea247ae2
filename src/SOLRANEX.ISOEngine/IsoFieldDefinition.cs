namespace SOLRANEX.ISOEngine
{
    /// <summary>The layout of one field in a dialect: its type, its (maximum) length, and whether it holds digits.</summary>
    internal class IsoFieldDefinition
    {
        public IsoFieldDefinition(IsoType type, int length, bool digits)
        {
            Type = type;
            Length = length;
            Digits = digits;
        }

        public IsoType Type { get; private set; }
        public int Length { get; private set; }
        public bool Digits { get; private set; }
    }
}
