/*
 * Works out where a tab header's image and caption go inside a given header rectangle. The image
 * comes from the SkinTabPage's own image when GetTabItemImage returns one, otherwise from the
 * control's ImageList by index or by key. With no image, the caption gets the whole header.
 * Otherwise PageImagePosition and PageTextAlign pick the layout. Each layout sizes the image by
 * ImgSize, not by the image's own size, and sizes the caption by its measured size.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
namespace CCWin.SkinControl
{
	public partial class SkinTabControl : TabControl
	{
		private void GetImageAndTextRects(TabPage oPage, Rectangle nTabHeaderRect, out Rectangle imgRect, out Rectangle txtRect)
		{
			// 计算标题栏中文字的大小
			Size textSize = TextRenderer.MeasureText(oPage.Text, oPage.Font);
			// 有标题文字时，图像和文字之间留出间隔
			int txtImgSpace = oPage.Text.Length == 0 ? 0 : ImgTxtSpace;
			// Both out parameters stay Empty if PageImagePosition matches none of the cases below,
			// because every case assigns both before returning.
			imgRect = Rectangle.Empty;
			txtRect = Rectangle.Empty;
			// 根据需要，从TabPage定义中取出Image
			Image PageImage = null;
			// 如果是SkinTabPage，并且其中定义了Image，则取出相应Image
			SkinTabPage SkTabPage = oPage as SkinTabPage;
			// A page-level image on a SkinTabPage wins over any ImageList entry.
			if ((SkTabPage != null) && (GetTabItemImage(SkTabPage) != null)) {
				PageImage = (Image)GetTabItemImage(SkTabPage);
			}
			if (PageImage == null) {
				// ImageIndex is checked first, so ImageKey is only used when the index is -1.
				if (oPage.ImageIndex != -1) {
					if (ImageList != null) {
						// Each lookup here hands back a new image from Clone rather than the
						// ImageList's own entry.
						PageImage = ImageList.Images[oPage.ImageIndex] != null ? (Image)ImageList.Images[oPage.ImageIndex].Clone() : null;
					}
				} else if ((oPage.ImageKey != null) && (ImageList != null)) {
					PageImage = ImageList.Images[oPage.ImageKey] != null ? (Image)ImageList.Images[oPage.ImageKey].Clone() : null;
				}
			}
			if (PageImage == null) {
				// 没有图像时，文字占用整个标题栏
				txtRect = nTabHeaderRect;
				return;
			}
			// 分析Tab页显示的图象的位置
			ePageImagePosition ePosition = PageImagePosition;
			switch (ePosition) {
				case ePageImagePosition.Overlay:
					// The icon is centred in the header and the caption, over it, takes the whole header.
					imgRect = new Rectangle(nTabHeaderRect.X + (nTabHeaderRect.Width - ImgSize.Width) / 2, nTabHeaderRect.Y + (nTabHeaderRect.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
					txtRect = nTabHeaderRect;
					return;
				case ePageImagePosition.Left:
					// 图象在左边
					if (PageTextAlign == System.Drawing.ContentAlignment.TopLeft || PageTextAlign == System.Drawing.ContentAlignment.MiddleLeft || PageTextAlign == System.Drawing.ContentAlignment.BottomLeft) {
						// 文字靠左：图象紧贴标题栏左边，文字在图象右边
						imgRect = new Rectangle(nTabHeaderRect.X, nTabHeaderRect.Y + (nTabHeaderRect.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
						// Text starts after the image and the gap and runs to the header's right
						// edge. With X=0, width 100, ImgSize 16 and a gap of 4, the image covers
						// 0–16 and the text covers 20–100.
						txtRect = new Rectangle(imgRect.Right + txtImgSpace, nTabHeaderRect.Y + (nTabHeaderRect.Height - textSize.Height) / 2, nTabHeaderRect.Width - ImgSize.Width - (imgRect.X - nTabHeaderRect.X) - txtImgSpace, textSize.Height);
					} else if (PageTextAlign == System.Drawing.ContentAlignment.TopCenter || PageTextAlign == System.Drawing.ContentAlignment.MiddleCenter || PageTextAlign == System.Drawing.ContentAlignment.BottomCenter) {
						// 文字居中：图象和文字整体在标题栏中居中
						imgRect = new Rectangle(nTabHeaderRect.X + (nTabHeaderRect.Width - (ImgSize.Width + textSize.Width + txtImgSpace)) / 2, nTabHeaderRect.Y + (nTabHeaderRect.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
						// The text rectangle still runs to the header's right edge. In the example
						// above it starts at 40 and is 60 wide, wider than the 40-pixel text.
						txtRect = new Rectangle(imgRect.Right + txtImgSpace, nTabHeaderRect.Y + (nTabHeaderRect.Height - textSize.Height) / 2, nTabHeaderRect.Width - ImgSize.Width - (imgRect.X - nTabHeaderRect.X) - txtImgSpace, textSize.Height);
					} else {
						// 文字靠右：图象和文字整体靠标题栏右边
						imgRect = new Rectangle(nTabHeaderRect.X + nTabHeaderRect.Width - (textSize.Width + txtImgSpace) - ImgSize.Width, nTabHeaderRect.Y + (nTabHeaderRect.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
						// Here the text keeps its measured width and ends flush with the header's
						// right edge.
						txtRect = new Rectangle(imgRect.Right + txtImgSpace, nTabHeaderRect.Y + (nTabHeaderRect.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
					}
					return;
				case ePageImagePosition.Right:
					// 图象在右边
					if (PageTextAlign == System.Drawing.ContentAlignment.TopLeft || PageTextAlign == System.Drawing.ContentAlignment.MiddleLeft || PageTextAlign == System.Drawing.ContentAlignment.BottomLeft) {
						// 文字靠左：文字紧贴标题栏左边，图象在文字右边
						imgRect = new Rectangle(nTabHeaderRect.X + textSize.Width + txtImgSpace, nTabHeaderRect.Y + (nTabHeaderRect.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
						txtRect = new Rectangle(nTabHeaderRect.X, nTabHeaderRect.Y + (nTabHeaderRect.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
					} else if (PageTextAlign == System.Drawing.ContentAlignment.TopCenter || PageTextAlign == System.Drawing.ContentAlignment.MiddleCenter || PageTextAlign == System.Drawing.ContentAlignment.BottomCenter) {
						// 文字居中：文字和图象整体在标题栏中居中
						imgRect = new Rectangle(nTabHeaderRect.X + (nTabHeaderRect.Width - (ImgSize.Width + textSize.Width + txtImgSpace)) / 2 + (textSize.Width + txtImgSpace), nTabHeaderRect.Y + (nTabHeaderRect.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
						// The text is placed back from the image's X by its own width and the gap.
						txtRect = new Rectangle(imgRect.X - textSize.Width - txtImgSpace, nTabHeaderRect.Y + (nTabHeaderRect.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
					} else {
						// 文字靠右：图象紧贴标题栏右边，文字在图象左边
						imgRect = new Rectangle(nTabHeaderRect.X + nTabHeaderRect.Width - ImgSize.Width, nTabHeaderRect.Y + (nTabHeaderRect.Height - ImgSize.Height) / 2, ImgSize.Width, ImgSize.Height);
						// With a right-aligned image, the text sits immediately to its left.
						txtRect = new Rectangle(imgRect.X - textSize.Width - txtImgSpace, nTabHeaderRect.Y + (nTabHeaderRect.Height - textSize.Height) / 2, textSize.Width, textSize.Height);
					}
					return;
				case ePageImagePosition.Top:
					// 图象在标题文字上方，图象和文字整体垂直居中
					imgRect = new Rectangle(nTabHeaderRect.X + (nTabHeaderRect.Width - ImgSize.Width) / 2, nTabHeaderRect.Y + (nTabHeaderRect.Height - (ImgSize.Height + textSize.Height + txtImgSpace)) / 2, ImgSize.Width, ImgSize.Height);
					// 文字占用图象下方剩下的区域
					txtRect = new Rectangle(nTabHeaderRect.X, imgRect.Bottom + txtImgSpace, nTabHeaderRect.Width, nTabHeaderRect.Height - (imgRect.Bottom + txtImgSpace - nTabHeaderRect.Top));
					return;
				case ePageImagePosition.Bottom:
					// 图象在标题文字下方，图象和文字整体垂直居中
					imgRect = new Rectangle(nTabHeaderRect.X + (nTabHeaderRect.Width - ImgSize.Width) / 2, nTabHeaderRect.Y + (nTabHeaderRect.Height - (ImgSize.Height + textSize.Height + txtImgSpace)) / 2 + (textSize.Height + txtImgSpace), ImgSize.Width, ImgSize.Height);
					// 文字占用图象上方的区域
					txtRect = new Rectangle(nTabHeaderRect.X, nTabHeaderRect.Y, nTabHeaderRect.Width, imgRect.Y - nTabHeaderRect.Y - txtImgSpace);
					return;
			}
		}
	}
}
