/*
 * Radio button whose text, border thickness, per-state border brushes, fill brush and border and
 * inner sizes are dependency properties, so a template keyed by this type can draw a custom
 * indicator. Each property is registered without metadata, so values come only from a style, a
 * binding or code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Voco.Shared.UIComponent
{
    public class VRadioButton : RadioButton
    {
		public static readonly DependencyProperty TextContentProperty
			= DependencyProperty.Register("TextContent",
				typeof(string), typeof(VRadioButton));
		public string TextContent {
			get { return (string)GetValue(TextContentProperty); }
			set { SetValue(TextContentProperty, value); }
		}

		/// <summary>
		/// Without metadata the default is a Thickness of zero on every side.
		/// </summary>
		public static readonly DependencyProperty RadioBorderThicknessProperty
			= DependencyProperty.Register("RadioBorderThickness",
				typeof(Thickness), typeof(VRadioButton));

		public Thickness RadioBorderThickness {
			get { return (Thickness)GetValue(RadioBorderThicknessProperty); }
			set { SetValue(RadioBorderThicknessProperty, value); }
		}

		/// <summary>
		/// Brush properties default to null until set.
		/// </summary>
		public static readonly DependencyProperty RadioBorderBrushProperty
			= DependencyProperty.Register("RadioBorderBrush",
				typeof(Brush), typeof(VRadioButton));

		public Brush RadioBorderBrush {
			get { return (Brush)GetValue(RadioBorderBrushProperty); }
			set { SetValue(RadioBorderBrushProperty, value); }
		}

		/// <summary>
		/// Kept separate from the press and select brushes so a template can give each state its
		/// own border colour.
		/// </summary>
		public static readonly DependencyProperty RadioBorderHoverBrushProperty
			= DependencyProperty.Register("RadioBorderHoverBrush",
				typeof(Brush), typeof(VRadioButton));

		public Brush RadioBorderHoverBrush {
			get { return (Brush)GetValue(RadioBorderHoverBrushProperty); }
			set { SetValue(RadioBorderHoverBrushProperty, value); }
		}

		public static readonly DependencyProperty RadioBorderPressBrushProperty
			= DependencyProperty.Register("RadioBorderPressBrush",
				typeof(Brush), typeof(VRadioButton));

		public Brush RadioBorderPressBrush {
			get { return (Brush)GetValue(RadioBorderPressBrushProperty); }
			set { SetValue(RadioBorderPressBrushProperty, value); }
		}

		public static readonly DependencyProperty RadioBorderSelectBrushProperty
			= DependencyProperty.Register("RadioBorderSelectBrush",
				typeof(Brush), typeof(VRadioButton));

		public Brush RadioBorderSelectBrush {
			get { return (Brush)GetValue(RadioBorderSelectBrushProperty); }
			set { SetValue(RadioBorderSelectBrushProperty, value); }
		}

		public static readonly DependencyProperty RadioBrushProperty
			= DependencyProperty.Register("RadioBrush",
				typeof(Brush), typeof(VRadioButton));

		public Brush RadioBrush {
			get { return (Brush)GetValue(RadioBrushProperty); }
			set { SetValue(RadioBrushProperty, value); }
		}

		/// <summary>
		/// The two border sizes and the two radio sizes are separate pairs, letting the inner mark
		/// be smaller than its border.
		/// </summary>
		public static readonly DependencyProperty RadioBorderHeightProperty
			= DependencyProperty.Register("RadioBorderHeight",
				typeof(double), typeof(VRadioButton));

		/// <summary>
		/// Defaults to 0.0 until a style or caller sets it.
		/// </summary>
		public double RadioBorderHeight {
			get { return (double)GetValue(RadioBorderHeightProperty); }
			set { SetValue(RadioBorderHeightProperty, value); }
		}

		public static readonly DependencyProperty RadioBorderWidthProperty
			= DependencyProperty.Register("RadioBorderWidth",
				typeof(double), typeof(VRadioButton));

		public double RadioBorderWidth {
			get { return (double)GetValue(RadioBorderWidthProperty); }
			set { SetValue(RadioBorderWidthProperty, value); }
		}

		public static readonly DependencyProperty RadioHeightProperty
			= DependencyProperty.Register("RadioHeight",
				typeof(double), typeof(VRadioButton));

		public double RadioHeight {
			get { return (double)GetValue(RadioHeightProperty); }
			set { SetValue(RadioHeightProperty, value); }
		}

		public static readonly DependencyProperty RadioWidthProperty
			= DependencyProperty.Register("RadioWidth",
				typeof(double), typeof(VRadioButton));

		public double RadioWidth {
			get { return (double)GetValue(RadioWidthProperty); }
			set { SetValue(RadioWidthProperty, value); }
		}

		/// <summary>
		/// Without this the control would use the RadioButton default style and ignore these
		/// properties.
		/// </summary>
		static VRadioButton() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VRadioButton), new FrameworkPropertyMetadata(typeof(VRadioButton)));
		}
	}
}
