using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommonHelper;
using CommonHelper.SingleClass;
using Xunit;

namespace Tests.CommonHelperPart
{
    public class HelperTests
    {
        [Fact]
        public void KeepsAPointOnTheScreenAndMakesRandomText()
        {
            var area = Screen.PrimaryScreen.WorkingArea;
            // An X past the right edge of the working area is reset to 0 and the Y is kept. A
            // point already on the screen stays where it is.
            Assert.Equal(new Point(0, 100), PublicHelper.GetScreenPoint(new Point(area.Right + 100, 100)));
            Assert.Equal(new Point(100, 100), PublicHelper.GetScreenPoint(new Point(100, 100)));
            string a = PublicHelper.GetRandomChar(16), b = PublicHelper.GetRandomChar(16);
            Assert.Matches("^[A-Za-z0-9]{16}$", a);
            Assert.NotEqual(a, b);
        }

        [Fact]
        public void ConvertsTextToNumbersAndDates()
        {
            Assert.Equal(12, "12".ToInt());
            Assert.Equal(5, "x".ToInt(5));
            // A negative value falls back to 0 instead of wrapping around.
            Assert.Equal(0u, "-1".ToUint());
            // ToByte reads hex by default, so "1B" gives 27. Passing false reads decimal.
            Assert.Equal(27, "1B".ToByte());
            Assert.Equal(27, "27".ToByte(false));
            // Text that is not a number gives double.MinValue.
            Assert.Equal(double.MinValue, ((object)"x").ToDouble());
            Assert.True("True".ParseBool());
            Assert.Equal("12", 12.ToStringNew());
            var time = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Local);
            Assert.Equal(new DateTimeOffset(time).ToUnixTimeMilliseconds(), time.GetDateSpanMillSec());
            Assert.Equal(time, time.GetDateSpanMillSec().GetDateTimeFromMill());
            Assert.Equal(new DateTime(2020, 1, 2), "2020-01-02".ToDateTime("yyyy-MM-dd"));
            Assert.Equal(new DateTime(2020, 1, 2), time.GetStartTime());
            Assert.Equal("2020-01-02", time.ToDateFormat());
        }

        [Fact]
        public void CompressesAndConvertsImagesBytesAndColours()
        {
            byte[] data = System.Text.Encoding.UTF8.GetBytes(new string('a', 500));
            byte[] packed = data.Compress();
            // The output starts with the gzip header bytes 1F 8B.
            Assert.Equal(new byte[] { 0x1F, 0x8B }, packed.Take(2).ToArray());
            Assert.Equal(data, Exetension.Decompress(packed));
            // Input that is not gzip gives null rather than an exception.
            Assert.Null(Exetension.Decompress(new byte[] { 1, 2, 3 }));

            var red = new Bitmap(4, 4);
            using (var g = Graphics.FromImage(red)) g.Clear(Color.Red);
            Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(red.ImageToBytes(), 0, 2));
            string base64 = red.ToBase64String();
            Assert.DoesNotContain("+", base64);
            // The encoder writes '-' in place of '+', so it has to be swapped back before standard
            // decoding.
            Assert.NotEmpty(Convert.FromBase64String(base64.Replace('-', '+')));
            Assert.Equal(16, new Bitmap(16, 16).BitMapToIcon().Width);
            var png = new Bitmap(2, 1);
            png.SetPixel(0, 0, Color.FromArgb(10, 200, 30));
            var stream = new System.IO.MemoryStream();
            png.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            var back = (Bitmap)stream.ToArray().BytesToImage();
            Assert.Equal(Color.FromArgb(10, 200, 30).ToArgb(), back.GetPixel(0, 0).ToArgb());
            // The untouched pixel stays fully transparent, so the alpha channel survives the round
            // trip.
            Assert.Equal(0, back.GetPixel(1, 0).A);

            // Both ',' and '+' separate values, and each value is read as hex.
            Assert.Equal(new List<byte> { 1, 10, 255 }, "01,0A+FF".StringToBytes());
            // Bytes are written as hex without leading zeros.
            Assert.Equal("1,A,FF", new byte[] { 1, 10, 255 }.ByteToString());
            byte[] point = new Point(3, 4).StructToBytes();
            // A Point holds two 4-byte ints, giving 8 bytes.
            Assert.Equal(8, point.Length);
            Assert.Equal(new Point(3, 4), point.BytesToStruct(typeof(Point)));
            // The full-width comma is accepted as a separator just like ','.
            Assert.Equal(Color.FromArgb(255, 0, 0), "255，0,0".ToColor());
            Assert.Equal("1,2,3", ((Color?)Color.FromArgb(1, 2, 3)).ColorToString());
        }

        [Fact]
        public void ChecksIpAddresses()
        {
            Assert.True("192.168.1.1".CheckIPValidate());
            // A first octet of 0 is rejected, as are values over 255, letters, empty octets and a
            // trailing dot.
            Assert.False("0.1.1.1".CheckIPValidate());
            Assert.False("256.1.1.1".CheckIPValidate());
            Assert.False("1.a.0.0".CheckIPValidate());
            Assert.False("1..2.3".CheckIPValidate());
            Assert.False("1.2.3.4.".CheckIPValidate());
        }

        [Fact]
        public void DataAndCollectionHelpersKeepTypesAndPositions()
        {
            var table = new DataTable();
            table.Columns.Add("n", typeof(int));
            table.Rows.Add(7);
            Assert.Equal(typeof(int), table.CopyDataTable().Columns["n"].DataType);
            var copy = table.CopyDataTableAll();
            Assert.Equal(typeof(int), copy.Columns["n"].DataType);
            Assert.Equal(7, copy.Rows[0]["n"]);
            Assert.Equal(1, table.Select().ToDataTable().Rows.Count);

            // IsCharAll checks count characters from the start index. "abxx" fails because it runs
            // out after two.
            Assert.True("abxxx".ToCharArray().IsCharAll('x', 2, 3));
            Assert.False("abxxx".ToCharArray().IsCharAll('x', 1, 3));
            Assert.False("abxx".ToCharArray().IsCharAll('x', 2, 3));

            var queue = new ConcurrentQueue<int>(new[] { 10, 20, 30 });
            Assert.Equal(20, queue.GetConcurrentIndex(1));
            // This removes the item at position 2, not the head, and keeps the rest in order.
            queue.TryDequeueNew(2);
            Assert.Equal(new[] { 10, 20 }, queue.ToArray());
            queue.ClearConcurrentQueue();
            Assert.Empty(queue);

            var ordered = new Dictionary<string, string> { { "b", "" }, { "a", "" }, { "ab", "" }, { "", "" } }.OrderByNew();
            // Keys are sorted by character, so the empty key comes first and "ab" sorts before
            // "b".
            Assert.Equal(new[] { "", "a", "ab", "b" }, ordered.Keys.ToArray());
            var list = new List<string> { "x" };
            var clone = list.CopyClone();
            Assert.Equal(list, clone);
            // The clone is a new list with the same items.
            Assert.NotSame(list, clone);
        }

        [Fact]
        public void NamesHotKeysAndKeepsOnlyNumbers()
        {
            Assert.Equal("A", Keys.A.KeyToString());
            Assert.Equal("F1", Keys.F1.KeyToString());
            Assert.Equal("Ctrl", Keys.ControlKey.KeyToString());
            Assert.Equal("7", Keys.D7.KeyToString());
            // Only digits and the dot are kept.
            Assert.Equal("1.23", CharDeal.OnlyNumber("v1.2a3"));
        }
    }
}
