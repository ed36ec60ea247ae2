/*
 * Builds one sale request, packs it in two dialects and reads it back, checking both the bytes and
 * the parsed fields. It then parses a fixed FD answer and checks that a length put in the header
 * goes out as binary. Finally it loads EMV TLV data through the wrapper and the subfield mapper,
 * and checks triple DES against a fixed vector. Sale and AssertSale form a pair: short values that
 * Sale sets come back padded to their fixed field size, so AssertSale holds the padded forms. The
 * message tests all go through the single MessageFactory.Instance.
 */
using System.Linq;
using Common.Constants;
using SOLRANEX.DUKPKey;
using SOLRANEX.ISOEngine;
using SOLRANEX.TLVParser;
using Xunit;
using ISOFields = SOLRANEX.ISOEngine.ISOFields;

namespace SOLRANEX.Tests
{
    /// <summary>The engines of the card path: ISO 8583 packing and reading, EMV TLV data, triple DES.</summary>
    public class CardPathEngineTests
    {
        private const string Pan = "4111111111111111";
        private const string IccData = "9F2608A1B2C3D4E5F607189F3602001C";

        /// <summary>A 0200 with PAN, amount, STAN, chip data and a field of the secondary bitmap.</summary>
        private static IsoMessage Sale(MessageFormat format)
        {
            var factory = MessageFactory.Instance;
            // The type is given as the number 0x200, and its hex digits become the type text 0200
            // that AssertSale expects.
            var message = factory.NewMessage(format, 0x200);
            factory.SetMessageFieldValue(message, 2, Pan);
            factory.SetMessageFieldValue(message, 3, "000000");
            factory.SetMessageFieldValue(message, 4, "1250");
            factory.SetMessageFieldValue(message, 11, "123");
            factory.SetMessageFieldValue(message, 41, "T1");
            // Field 55 holds raw bytes rather than text, so the hex constant is turned into bytes
            // here and back into hex in AssertSale.
            factory.SetMessageFieldValue(message, 55, Utilities.HexConverter.StringToByteArray(IccData));
            // Field 102 lies past 64, so setting it makes the message need a secondary bitmap.
            factory.SetMessageFieldValue(message, 102, "ACC-7");
            return message;
        }

        private static void AssertSale(IsoMessage parsed)
        {
            Assert.Equal("0200", parsed.TypeStr);
            Assert.Equal(Pan, parsed.GetObjectValue(2));
            // Fixed-length numeric fields come back zero-padded on the left: amount 1250 fills 12
            // digits as 000000001250, and STAN 123 fills 6 as 000123. Field 41, T1, is padded on
            // the right with six spaces to 8.
            Assert.Equal("000000001250", parsed.GetObjectValue(4));
            Assert.Equal("000123", parsed.GetObjectValue(11));
            Assert.Equal("T1      ", parsed.GetObjectValue(41));
            Assert.Equal(IccData, Utilities.HexConverter.ByteArrayToString((byte[])parsed.GetObjectValue(55)));
            Assert.Equal("ACC-7", parsed.GetObjectValue(102));
            // The keys come back in ascending field order, and field 1, the secondary bitmap, is
            // not among them.
            Assert.Equal(new[] { 2, 3, 4, 11, 41, 55, 102 }, parsed.fieldsList.Keys.ToArray());
        }

        [Fact]
        public void BinaryDialectPacksTpduBcdAndBitmapsAndReadsThemBack()
        {
            byte[] bytes = Sale(MessageFormat.ISO87APPProd).GetBytes();

            // TPDU, type in BCD, then a primary bitmap whose first bit announces the secondary one
            Assert.Equal(new byte[] { 0x60, 0x00, 0x05, 0x00, 0x00, 0x02, 0x00 }, bytes.Take(7).ToArray());
            // Bits count from the top of the first byte: F0 sets bits 1 to 4 (secondary bitmap,
            // then fields 2, 3 and 4), and 0x20 in the second byte sets bit 11.
            Assert.Equal(new byte[] { 0xF0, 0x20 }, bytes.Skip(7).Take(2).ToArray());
            // field 2: its length 16 and the digits packed two to a byte
            Assert.Equal(new byte[] { 0x16, 0x41, 0x11 }, bytes.Skip(23).Take(3).ToArray());

            // Field 2 starts at byte 23 because the 7 bytes of TPDU and type come before the two
            // 8-byte bitmaps. The bytes are read with a different MessageFormat value than the one
            // that packed them, and the 5 TPDU bytes come out as the hex header 6000050000.
            var parsed = MessageFactory.Instance.ParseMessage(bytes, MessageFormat.ZALSAVIK, false);
            Assert.Equal("6000050000", parsed.IsoHeader);
            AssertSale(parsed);
        }

        [Fact]
        public void AsciiDialectWritesTextWithHexBitmapAndReadsItBack()
        {
            var message = Sale(MessageFormat.ASCII);
            string text = message.ToString();

            // In this dialect the bitmap is written as hex text, so the bytes F0 20 appear as the
            // characters F020 right after 0200.
            Assert.StartsWith("0200F020", text);
            // Fields follow with no separator: the two-digit length 16 before the PAN, then field
            // 3, the 12-digit amount, the 6-digit STAN and the space-padded terminal id.
            Assert.Contains("16" + Pan + "000000000000001250000123T1      ", text);
            // One byte per character, so the byte count equals the text length.
            Assert.Equal(text.Length, message.GetBytes().Length);
            AssertSale(MessageFactory.Instance.ParseMessage(message.GetBytes(), MessageFormat.NPS, false));
        }

        [Fact]
        public void FdAnswerWithHeaderAndLllFieldsIsRead()
        {
            // the FD key exchange answer the ISO adapter base carries
            var answer = MessageFactory.Instance.ParseMessage(System.Text.Encoding.ASCII.GetBytes("POSV10081020180100008000129900001656140807091000181740326AC9B3F055443E291C62BBAB8FD489100300004380300189100BITEL000V02086"), MessageFormat.FD, false);

            Assert.Equal("0810", answer.TypeStr);
            // Fields are looked up by their ISOFields names; 60 and 63 are the LLL fields of the
            // test name, each read to its own length.
            Assert.Equal("990000", answer.GetObjectValue(ISOFields.Field3));
            Assert.Equal("165614", answer.GetObjectValue(ISOFields.Field12));
            Assert.Equal("00018174", answer.GetObjectValue(ISOFields.Field41));
            Assert.Equal("6AC9B3F055443E291C62BBAB8FD48910", answer.GetObjectValue(ISOFields.Field60));
            Assert.Equal("0004380300189100BITEL000V02086", answer.GetObjectValue(ISOFields.Field63));
        }

        [Fact]
        public void AdapterLengthInTheHeaderGoesOnTheWireButNotInTheText()
        {
            var message = MessageFactory.Instance.NewMessage(MessageFormat.Visa, 0x800);
            MessageFactory.Instance.SetMessageFieldValue(message, ISOFields.IsoBit11_SystemTraceAuditNumber, "000001");
            string text = message.ToString();
            // The new header is four hex digits of the text length, a backslash, then the previous
            // header; for example, a 300-character text gives 012C.
            message.IsoHeader = text.Length.ToString("X").PadLeft(4, '0') + "\\" + message.IsoHeader;

            byte[] wire = message.GetBytes();
            // GetBytes writes those four hex digits as two binary bytes, high byte first: 012C
            // goes out as 0x01 0x2C, and (1 << 8) | 44 is 300.
            Assert.Equal(text.Length, (wire[0] << 8) | wire[1]);
            // ToString is unchanged, so the length part of the header stays out of the text form.
            Assert.Equal(text, message.ToString());
        }

        [Fact]
        public void TlvDataIsReadIntoItsTagsAndWrittenBack()
        {
            // cardholder name, track 2 in a template, CVM results "signature"
            string icc = "5F200A4A4F484E20534D495448" + "700C570A4111111111111111D251" + "9F34031E0300" + "9F0206000000001250";
            var emv = new EMVInfoPlainWrapper();
            emv.LoadData(icc);

            // Nested tags are listed too: 57 sits inside template 70 and follows it directly, in
            // input order.
            Assert.Equal(new[] { "5F20", "70", "57", "9F34", "9F02" }, emv.ExtractedTLVList.Select(t => t.TagStr).ToArray());
            Assert.Equal(0x9F02, emv.ExtractedTLVList.Last().TagInt);
            Assert.Equal("JOHN SMITH", emv.CardHolderName);
            // The D separator of track 2 is shown as =.
            Assert.Equal("4111111111111111=251", emv.Track2Data);
            Assert.True(emv.SignatureRequired);
            // The string of 70 already carries its nested 57, so leaving 57 out of the
            // concatenation reproduces the input exactly; with 57 in, the track 2 bytes would
            // appear twice.
            Assert.Equal(icc, string.Concat(emv.ExtractedTLVList.Where(t => t.TagStr != "57").Select(t => t.ToString())));

            // Only 9F34 and 9F02 start with 9F; mapping them to subfield text and parsing it back
            // gives the same two tags, in the same order.
            string subFields = EMVSubFeildsMapper.MapEMVTagsTOSubFields(emv.ExtractedTLVList.Where(t => t.TagStr.StartsWith("9F")).ToList());
            var back = MessageFactory.Instance.ParseSubFieldList(subFields).ConvertAll(s => new EMVTagSubField(s));
            Assert.Equal("9F34031E03009F0206000000001250", EMVSubFeildsMapper.EMVListToString(back));
        }

        [Fact]
        public void TripleDesMatchesTheKnownVectorBothWays()
        {
            const string key = "0123456789ABCDEFFEDCBA9876543210";

            // Data, key and result are hex strings; the 32 hex digits of the key make a 16-byte
            // double-length key.
            Assert.Equal("7F1D0A77826B8AFF", DUKPTDecrypter.Encrypt3DES("0123456789ABCDE7", key));
            Assert.Equal("0123456789ABCDE7", DUKPTDecrypter.Dcrypt3DES("7F1D0A77826B8AFF", key));
        }
    }
}
