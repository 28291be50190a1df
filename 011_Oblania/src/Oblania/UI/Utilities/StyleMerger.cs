/*
 * XAML markup extension that builds one new Style from several styles named in a space-separated
 * string. Each name is looked up as a static resource, with "." standing for the style keyed by
 * the target object's type. The styles are merged in order through StyleUtility.Merge, so setters
 * from later names are appended after earlier ones.
 */
using System;
using System.Windows;
using System.Windows.Markup;
namespace Oblania.UI.Utilities {
	[MarkupExtensionReturnType(typeof(System.Windows.Style))]
	public class StyleMerger : MarkupExtension {
		/// <summary>
		/// RemoveEmptyEntries tolerates repeated spaces, but a string that is blank or only spaces
		/// yields no names and throws.
		/// </summary>
		public StyleMerger(string styles) {
			if (styles == null) {
				throw new ArgumentNullException("styles");
			}
			stylesNames = styles.Split(new char[] {
				' '
			}, System.StringSplitOptions.RemoveEmptyEntries);
			if (stylesNames.Length == 0) {
				throw new ArgumentException("styles");
			}
		}
		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			Style style = new Style();
			foreach (string styleName in stylesNames) {
				object key = styleName;
				// "." uses the target object's runtime type as the key, which selects the implicit
				// style for that element type.
				if (styleName == ".") {
					IProvideValueTarget target = ((IProvideValueTarget)(serviceProvider.GetService(typeof(IProvideValueTarget))));
					key = target.TargetObject.GetType();
				}
				Style s = (new System.Windows.StaticResourceExtension(key)).ProvideValue(serviceProvider) as Style;
				// A resource that resolves to something other than a Style ends here.
				if (s == null) {
					throw new System.InvalidOperationException("Style Name: " + styleName + ".");
				}
				style.Merge(s);
			}
			return style;
		}

		private readonly string[] stylesNames;
	}
}
