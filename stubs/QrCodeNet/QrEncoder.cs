// Stand-in for QrCode.Net's encoder (Gma.QrCodeNet.Encoding), which no registry serves:
// the members the project calls, handing on to ZXing.Net's QR encoder.
using System.Collections.Generic;
using ZXing;

namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel
    {
        L,
        M,
        Q,
        H,
    }

    public class QrEncoder
    {
        private readonly ErrorCorrectionLevel level;

        public QrEncoder(ErrorCorrectionLevel level)
        {
            this.level = level;
        }

        /// <summary>The QR code of the text (UTF-8), with no quiet zone.</summary>
        public QrCode Encode(string content)
        {
            var zxingLevel = new[] { ZXing.QrCode.Internal.ErrorCorrectionLevel.L, ZXing.QrCode.Internal.ErrorCorrectionLevel.M,
                ZXing.QrCode.Internal.ErrorCorrectionLevel.Q, ZXing.QrCode.Internal.ErrorCorrectionLevel.H }[(int)level];
            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.CHARACTER_SET, "UTF-8" } };
            var matrix = ZXing.QrCode.Internal.Encoder.encode(content, zxingLevel, hints).Matrix;
            var modules = new bool[matrix.Width, matrix.Height];
            for (int x = 0; x < matrix.Width; x++)
                for (int y = 0; y < matrix.Height; y++)
                    modules[x, y] = matrix[x, y] == 1;
            return new QrCode(new BitMatrix(modules));
        }
    }

    public class QrCode
    {
        public QrCode(BitMatrix matrix)
        {
            Matrix = matrix;
        }

        public BitMatrix Matrix { get; private set; }
    }

    /// <summary>The modules of a QR code, indexed [x, y]; true is dark.</summary>
    public class BitMatrix
    {
        public BitMatrix(bool[,] modules)
        {
            InternalArray = modules;
        }

        public bool[,] InternalArray { get; private set; }
        public int Width { get { return InternalArray.GetLength(0); } }
        public int Height { get { return InternalArray.GetLength(1); } }
        public bool this[int x, int y] { get { return InternalArray[x, y]; } }
    }
}
