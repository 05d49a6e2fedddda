/*
 * A designer that lets the form designer resize the control from every side. If the control
 * exposes an AutoSize property that is true, its ResizeMode property picks which pair of sides
 * stays fixed. The designer also hides background and drag-drop members from the designer's
 * property and event lists by removing their names after filtering.
 */
#region Using Directives

using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

#endregion

namespace DesignerSupport
{
    /// <summary>
    /// サイズ変更規則とプロパティ表示を制御するコントロールのデザイナです。
    /// </summary>
    internal class SelectionRulesDesigner : ControlDesigner
    {
        #region コンストラクタ

        /// <summary>
        /// デザイナクラスのコンストラクタです。
        /// </summary>
        public SelectionRulesDesigner()
            : base()
        {
            // サイズ変更ハンドルを AutoSize プロパティに応じて自動調整します
            AutoResizeHandles = true;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// サイズ変更ハンドルを有効または無効にします
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules rules = base.SelectionRules;
                object component = Component;
                // Every side is made sizeable first, so the later cases only take handles away; a
                // control without an AutoSize property keeps all of them.
                rules |= SelectionRules.AllSizeable;

                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(component);

                PropertyDescriptor autoSize = props["AutoSize"];
                if (autoSize == null)
                    return rules;

                bool autoSizeState = (bool)autoSize.GetValue(component);

                PropertyDescriptor resizeMode = props["ResizeMode"];
                // Horizontal is the default when the control has no ResizeMode property, so an
                // auto-sized control without it loses its top and bottom handles.
                Orientation or = Orientation.Horizontal;
                if (resizeMode != null)
                    or = (Orientation)resizeMode.GetValue(component);

                // With AutoSize false, the ResizeMode value read above has no effect and all sides
                // stay sizeable.
                if (!autoSizeState)
                    return rules;

                // For example, AutoSize true with ResizeMode Vertical clears LeftSizeable and
                // RightSizeable, leaving the top and bottom handles; any other Orientation value
                // falls through with all sides sizeable.
                switch (or)
                {
                    case Orientation.Horizontal:
                        // No sizing on the top and bottom sides
                        return rules & ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
                    case Orientation.Vertical:
                        // No sizing on the left and right sides
                        return rules & ~(SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
                }

                return rules;
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// プロパティリストからデザイン時に使用しないプロパティを削除します。
        /// </summary>
        /// <param name="list">プロパティリスト</param>
        protected override void PostFilterProperties(IDictionary list)
        {
            // Each name matched here is dropped from the designer's property list for this
            // control.
            list.Remove("AllowDrop");
            list.Remove("BackColor");
            list.Remove("BackgroundImage");
            list.Remove("BackgroundImageLayout");
            list.Remove("BackEndImage");
            list.Remove("ImageInfo");
            list.Remove("ImageInfoEx");
        }

        /// <summary>
        /// ｲﾍﾞﾝﾄﾘｽﾄからデザイン時に使用しないｲﾍﾞﾝﾄを削除します。
        /// </summary>
        /// <param name="list">ｲﾍﾞﾝﾄﾘｽﾄ</param>
        protected override void PostFilterEvents(IDictionary list)
        {
            list.Remove("AllowDrop");
            list.Remove("BackColorChanged");
            list.Remove("BackgroundImageChanged");
            list.Remove("BackgroundImageLayoutChanged");
            list.Remove("DragDrop");
            list.Remove("DragEnter");
            list.Remove("DragLeave");
            list.Remove("DragOver");
            list.Remove("GiveFeedback");
            list.Remove("MouseDoubleClick");
            list.Remove("MouseWheel");
            list.Remove("QueryContinueDrag");

            // The base filter runs after the removals, on the already shortened event list.
            base.PostFilterEvents(list);
        }

        #endregion
    }
}
