/*
 * Copies one style's content into another. TargetType is narrowed when the source targets a
 * derived type. BasedOn is merged recursively first, so base setters come before the source's own.
 * Setters and triggers are then appended, and resources are copied, with later values overwriting
 * equal keys.
 */
using System.Windows;
namespace Oblania.UI.Utilities {
	public static class StyleUtility {
		public static void Merge(this System.Windows.Style targetStyle, System.Windows.Style sourceStyle) {
			if (targetStyle == null) {
				throw new System.ArgumentNullException("targetStyle");
			}
			if (sourceStyle == null) {
				throw new System.ArgumentNullException("sourceStyle");
			}
			// Example: a target for Control merged with a source for Button becomes a Button
			// style. In the opposite direction the target type is kept.
			if (targetStyle.TargetType.IsAssignableFrom(sourceStyle.TargetType)) {
				targetStyle.TargetType = sourceStyle.TargetType;
			}
			if (sourceStyle.BasedOn != null) {
				targetStyle.Merge(sourceStyle.BasedOn);
			}
			foreach (SetterBase setter in sourceStyle.Setters) {
				targetStyle.Setters.Add(setter);
			}
			foreach (System.Windows.TriggerBase trigger in sourceStyle.Triggers) {
				targetStyle.Triggers.Add(trigger);
			}
			foreach (object resourceKey in sourceStyle.Resources.Keys) {
				targetStyle.Resources[resourceKey] = sourceStyle.Resources[resourceKey];
			}
		}
	}
}
