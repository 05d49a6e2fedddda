/*
 * Static helpers for a WinForms program: pulling a point back onto the desktop, rendering QR codes
 * and Code 128 barcodes, making random alphanumeric strings, and merging one XML settings file
 * into another. QR codes come out either as bitmaps (QrCode.Net or ZXing) or as rows of bytes, two
 * matrix rows per text line. The methods share no state and can be called in any order. CompareXml
 * is the only one that reads or writes files, and it reports failure by logging and returning
 * false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using GlobalParams;
using Gma.QrCodeNet.Encoding;
using ZXing;
using System.IO;
using System.Xml;
using ZXing.QrCode;
using System.Security.Cryptography;


namespace CommonHelper
{
	public class PublicHelper
	{
		/// <summary>
		/// 将点转换到屏幕坐标内
		/// </summary>
		/// <param name="_point"></param>
		/// <returns></returns>
		public static Point GetScreenPoint(Point _point)
		{
			// The bounds start at zero, so the primary origin is always inside the union of the
			// working areas, even when every screen lies to its right.
			int _minx = 0;
			int _maxx = 0;
			int _miny = 0;
			int _maxy = 0;

			foreach (Screen screen in Screen.AllScreens)
			{
				Rectangle rect = screen.WorkingArea;
				int left = rect.X;
				int top = rect.Y;
				int width = rect.Width;
				int height = rect.Height;

				if (left < _minx)
				{
					_minx = left;
				}
				if (top < _miny)
				{
					_miny = top;
				}
				if (left + width > _maxx)
				{
					_maxx = left + width;
				}
				if (top + height > _maxy)
				{
					_maxy = top + height;
				}
			}
			// Each axis is checked on its own and an out-of-range coordinate is reset to 0, not
			// clamped to the nearest edge. Screens (-1920,0,1920,1040) and (0,0,1920,1040) give X
			// from -1920 to 1920, so (2500,500) becomes (0,500). A value equal to the max is kept.
			if (_point.X < _minx)
			{
				_point.X = 0;
			}
			if (_point.X > _maxx)
			{
				_point.X = 0;
			}
			if (_point.Y < _miny)
			{
				_point.Y = 0;
			}
			if (_point.Y > _maxy)
			{
				_point.Y = 0;
			}
			return _point;
		}

		/// <summary>
		/// 生成二维码
		/// </summary>
		/// <param name="text">内容</param>
		/// <param name="left">左边距</param>
		/// <returns></returns>
		public static byte[] qrcode2(string text,int left = 1)
		{
			List<byte> bcnt = new List<byte>();

			QrEncoder enco = new QrEncoder(ErrorCorrectionLevel.L);
			Gma.QrCodeNet.Encoding.QrCode code = enco.Encode(text);
			// Each pass of i emits one text line covering matrix rows i and i+1. For a 21-module
			// code, i runs 0,2,…,20, giving 11 lines of left+21+2 bytes each.
			for (int i = 0; i < code.Matrix.Width; i += 2)
			{
				for (int k = 0; k < left; k++)
				{
					bcnt.Add(32);
				}
				for (int j = 0; j < code.Matrix.Width; j++)
				{
					bool top = code.Matrix[j, i];
					// On an odd width the last pass has no second row, so bottom is false there
					// and only top-half bytes or spaces appear.
					bool bottom = i + 1 < code.Matrix.Width && code.Matrix[j, i + 1];
					// One byte per column encodes the row pair: one value when both are set, one
					// each for top-only and bottom-only, and a space when neither is set.
					if (top && bottom)
					{
						bcnt.Add(219);
					}
					else if (top)
					{
						bcnt.Add(223);
					}
					else if (bottom)
					{
						bcnt.Add(220);
					}
					else
					{
						bcnt.Add(32);
					}
				}
				// Each line ends with CR LF so the output can be written straight to a text
				// device.
				bcnt.Add(13);
				bcnt.Add(10);
			}
			return bcnt.ToArray();
		}

		/// <summary>
		/// 生成条形码
		/// </summary>
		/// <param name="width">宽</param>
		/// <param name="height">高</param>
		/// <param name="code">内容</param>
		/// <returns></returns>
		public static Bitmap CreateBarCode(int width, int height, string code)
		{
			BarcodeWriter barcodeWriter = new BarcodeWriter();
			barcodeWriter.Format = BarcodeFormat.CODE_128;
			ZXing.Common.EncodingOptions encodingOptions = new ZXing.Common.EncodingOptions();
			// PureBarcode suppresses the human-readable text ZXing would otherwise draw under the
			// bars.
			encodingOptions.PureBarcode = true;
			encodingOptions.Height = height;
			encodingOptions.Width = width;
			barcodeWriter.Options = encodingOptions;
			return barcodeWriter.Write(code);
		}

		/// <summary>
		/// 生成二维码
		/// </summary>
		/// <param name="code">内容</param>
		/// <returns></returns>
		public static Bitmap CreateQRCode(string code)
		{
			//生成二维码
			QrEncoder enco = new QrEncoder(ErrorCorrectionLevel.L);
			Gma.QrCodeNet.Encoding.QrCode code2 = enco.Encode(code);

			//创建画布
			Bitmap img = new Bitmap(code2.Matrix.Width, code2.Matrix.Height);
			img.SetResolution(160, 160);
			Graphics imgGraph = Graphics.FromImage(img);
			imgGraph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			imgGraph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			imgGraph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
			imgGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			for (int i = 0; i < code2.Matrix.Height; i++)
			{
				for (int j = 0; j < code2.Matrix.Width; j++)
				{
					// InternalArray is read as [i, j] and drawn at (i, j), so x and y come from
					// the same index order.
					if (code2.Matrix.InternalArray[i, j])
					{
						imgGraph.FillRectangle(new System.Drawing.SolidBrush(Color.Black), i, j, 1, 1);
					}
				}
			}
			imgGraph.Dispose();
			return img;
		}

		/// <summary> 
		/// 生成二维码图片
		/// </summary> 
		/// <param name="width">宽度</param> 
		/// <param name="height">高度</param> 
		/// <param name="code">二维码内容</param> 
		/// <returns>图片bitmap</returns> 
		public static Bitmap CreateQRCode(int width, int height, string code, int margin = 1)
		{
			QrCodeEncodingOptions eo = new QrCodeEncodingOptions();
			eo.Width = width;
			eo.Height = height;
			eo.CharacterSet = "UTF-8";
			// With DisableECI, no ECI segment is written for the UTF-8 character set. Margin is
			// the quiet zone in modules, not pixels.
			eo.DisableECI = true;
			eo.Margin = margin;

			BarcodeWriter w = new BarcodeWriter();
			w.Format = BarcodeFormat.QR_CODE;
			w.Options = eo;

			return w.Write(code);
		}

		/// <summary>
		/// 获取随机字符串
		/// </summary>
		/// <param name="lengthCount">长度</param>
		/// <returns></returns>
		public static string GetRandomChar(int lengthCount)
		{
			//可用字符：'a'-'z'、'A'-'Z'、'0'-'9'
			List<char> partsForId = new List<char>();
			// The pool is 26+26+10 = 62 characters, in that order.
			for (int i = 'a'; i <= 'z'; ++i)
			{
				partsForId.Add((char)i);
			}
			for (int i = 'A'; i <= 'Z'; ++i)
			{
				partsForId.Add((char)i);
			}
			for (int i = '0'; i <= '9'; ++i)
			{
				partsForId.Add((char)i);
			}

			string retStr = "";
			int count = lengthCount;

			using (RandomNumberGenerator rand = RandomNumberGenerator.Create())
			{
				byte[] buffer = new byte[4];
				while (count > 0)
				{
					rand.GetBytes(buffer);
					// Four random bytes are read as a uint and reduced modulo 62 to pick an index,
					// one character per pass until lengthCount characters are built.
					int chosenCharIndex = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)partsForId.Count);
					retStr += partsForId[chosenCharIndex];
					--count;
				}
			}

			//确保生成的字符串是指定长度
			retStr = retStr.PadLeft(lengthCount, '0');

			return retStr;
		}

		/// <summary>
		/// 对比xml文件
		/// </summary>
		/// <param name="_orgPath"></param>
		/// <param name="_tarPath"></param>
		/// <returns></returns>
		public static bool CompareXml(string _orgPath, string _tarPath)
		{
			try
			{
				FileInfo file = new FileInfo(_tarPath);
				string _dirPath = file.Directory.FullName;
				if (!Directory.Exists(_dirPath))
					Directory.CreateDirectory(_dirPath); // 创建目录
				// If the target file is missing, it is seeded with a copy of the source and
				// nothing is merged.
				if (!File.Exists(_tarPath))
				{
					if (File.Exists(_orgPath))
					{
						File.Copy(_orgPath, _tarPath, true);
						return true;
					}
				}
				// Without a source file there is nothing to merge into, so this counts as success
				// even when the target was also missing.
				if (!File.Exists(_orgPath))
				{
					return true;
				}

				XmlDocument xmlOrg = new XmlDocument();
				// A null resolver stops the loads from fetching external DTDs or entities.
				xmlOrg.XmlResolver = null;
				xmlOrg.Load(_orgPath);
				XmlDocument xmlTar = new XmlDocument();
				xmlTar.XmlResolver = null;
				xmlTar.Load(_tarPath);
				// Roots differ: values are read from the target's StmGetData and written into the
				// source's DataCurrentConfig. If either root is missing, the null dereference
				// below is caught and reported as false.
				XmlNode orgNode = xmlOrg.SelectSingleNode("DataCurrentConfig"); // 获取原始文件节点
				XmlNode tarNode = xmlTar.SelectSingleNode("StmGetData"); // 获取比较文件节点

				foreach (XmlNode iTarNode in tarNode.ChildNodes)
				{// 获取每课子节点
					string iTarNodeName = iTarNode.Name;
					XmlElement iOrgElemnt = (XmlElement)orgNode.SelectSingleNode(iTarNodeName);
					// Any element missing from the source is created and appended, so the merge
					// only adds or overwrites and never removes.
					bool created = iOrgElemnt == null;
					if (iOrgElemnt == null)
					{
						XmlElement newElemnt = xmlOrg.CreateElement(iTarNodeName);
						iOrgElemnt = newElemnt;
						newElemnt.InnerText = iTarNode.InnerText;
						orgNode.AppendChild(newElemnt);
					}
					// A node with no children, or whose first child is text, is a leaf. Its text
					// and attributes overwrite the source's, and assigning InnerText replaces any
					// child elements the source had there.
					if (!iTarNode.HasChildNodes || iTarNode.ChildNodes[0].Name == "#text")
					{// 如果当前节点没有子节点
						iOrgElemnt.InnerText = iTarNode.InnerText;

						foreach (XmlAttribute attr in iTarNode.Attributes)
						{// 获取所有属性
							string attrName = attr.Name;
							iOrgElemnt.SetAttribute(attrName, attr.Value);

						}
					}
					else
					{
						// A just-created element holds the target's whole text: clear it before its
						// child elements are appended. An existing element keeps its children.
						if (created) iOrgElemnt.InnerText = "";
						//遍历第三层
						foreach (XmlNode inode in iTarNode.ChildNodes)
						{
							string nodeName = inode.Name;
							XmlElement iOrgnodeElemnt = (XmlElement)iOrgElemnt.SelectSingleNode(nodeName); // 获取单个子属性
							bool nodeCreated = iOrgnodeElemnt == null;
							if (iOrgnodeElemnt == null)
							{
								XmlElement newElemnt = xmlOrg.CreateElement(nodeName);
								iOrgnodeElemnt = newElemnt;
								newElemnt.InnerText = inode.InnerText;
								iOrgElemnt.AppendChild(newElemnt);
							}

							if (!inode.HasChildNodes || inode.ChildNodes[0].Name == "#text")
							{
								iOrgnodeElemnt.InnerText = inode.InnerText;

								foreach (XmlAttribute attr in inode.Attributes)
								{// 获取所有属性
									string attrName = attr.Name;
									iOrgnodeElemnt.SetAttribute(attrName, attr.Value);
								}
							}
							else
							{
								// Same clearing rule one level down: only a freshly created
								// element loses the copied text before its children are appended.
								if (nodeCreated) iOrgnodeElemnt.InnerText = "";
								//遍历第四层
								foreach (XmlNode jnode in inode.ChildNodes)
								{
									string iOrgNodeName = jnode.Name;
									// At the fourth level every node is a leaf. Deeper structure
									// is flattened into its InnerText.
									XmlElement iOrgElement = (XmlElement)iOrgnodeElemnt.SelectSingleNode(iOrgNodeName);
									if (iOrgElement == null)
									{
										XmlElement newElemnt = xmlOrg.CreateElement(iOrgNodeName);
										iOrgElement = newElemnt;
										iOrgnodeElemnt.AppendChild(newElemnt);
									}
									iOrgElement.InnerText = jnode.InnerText;

									foreach (XmlAttribute attr in jnode.Attributes)
									{// 获取所有属性
										string attrName = attr.Name;
										iOrgElement.SetAttribute(attrName, attr.Value);
									}
								}
							}

						}
					}
				}
				// The merged result overwrites the source file. The target file is only read,
				// except for the first-run copy above.
				xmlOrg.Save(_orgPath);

				return true;
			}
			catch (Exception e)
			{
				// Any failure (I/O, XML parse, missing root) is logged as fatal and turned into a
				// false result.
				LogFileHelper.LoggerManagerHelp.AddFatal("CompareXml_Exception : ", e);
				return false;
			}
		}
	}
}
