/*
 * Defines three error types built on KernelTrackError<T>. Each constructor passes empty strings to
 * the base, sets Description from GetErrorHash and then fills the title, description, details,
 * action, caution and consequence texts from Reporting.Strings and Lang resources. The chosen
 * texts depend on the bundle's channel counts or on any alternative pairs supplied.
 */
using Oblania.Utils.Extensions.Types;
using Oblania.Utils.MathUtility;
using Oblania.Utils.MathUtility.Graphing;
using Oblania.Utils.MathUtility.Species.String;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Oblania.UI
{
    [Description("Invalid Line Conditions")]
    public class KernelTrackError_InvalidConditions<Validatable> : KernelTrackError<Validatable> where Validatable : Oblania.Utils.SemanticTypes.Hashable.Hashables.Hashable
    {
        /// <summary>
        /// Text is filled in only when Line is a HashableBundle. For any other Validatable, only
        /// Description and an empty Details are set.
        /// </summary>
        public KernelTrackError_InvalidConditions(Validatable Line, string ActionName = "", IEnumerable<HashablePair> AlternativeFix = null)
            : base(Line, ActionName, "", "", "", "")
        {

            this.Description = this.GetErrorHash();

            StringBuilder Builder = new StringBuilder();

            if (Line is HashableBundle)
            {
                var _line = Line as HashableBundle;
                // A null or empty AlternativeFix goes to the else branch. Count() enumerates the
                // sequence, and the foreach below enumerates it again.
                if (AlternativeFix != null && AlternativeFix.Count() > 0)
                {
                    this.InvalidDescription = Lang.FirstUpper + Lang.Little_Too + MathFansi.ReturnMergedHashesString(AlternativeFix, false, 5, false, true, _line.Name) + ".";
                    this.EasyDescription = Lang.FirstUpper + Lang.Little_Too + MathFansi.ReturnMergedHashesString(AlternativeFix, false, 5, false, true, _line.Name) + ".";
                    this.InvalidSpecifically = string.Format(Lang.Little_Too + "{0}, " + Lang.Little_Too, MathFansi.ReturnMergedHashesString(AlternativeFix, false, 5, false, true, ""));

                    // Details is the bundle line followed by one line per alternative pair, in the
                    // order the sequence gives them.
                    Builder.Append(kFU_InvalidBundles(Line as HashableBundle));
                    foreach (HashablePair Into in AlternativeFix)
                    {
                        Builder.Append(kFU_InvalidPair(Into));
                    }
                }
                else
                {

                    this.InvalidDescription = string.Format(Oblania.UI.Reporting.Strings.Invalid_Line_Conditions_Explanation, _line.Name);
                    this.EasyDescription = Lang.FirstUpper + Lang.Hidden 
                        + _line.Name + ".";
                    this.InvalidSpecifically = Lang.Current_KernelChannel_Fix;

                    Builder.Append(kFU_InvalidBundles(Line as HashableBundle));
                    
                }

                this.InvalidAction = Oblania.UI.Reporting.Strings.Invalid_Class_Mention_Fix;
                this.InvalidCaution = string.Format(Oblania.UI.Reporting.Strings.Invalid_Validity_Caution, new object[0]);
                this.InvalidConsequence = string.Format(Oblania.UI.Reporting.Strings.Invalid_Hidden_Clarification, new object[0]);


            }
            this.Details = Builder.ToString();

        }
        /// <summary>
        /// Formats a bundle's Up() text into the bundle details line.
        /// </summary>
        static string kFU_InvalidBundles(HashableBundle bundle)
        {
            return string.Format(Oblania.UI.Reporting.Strings.Bundle_Details_Format, bundle.Up());
        }
        /// <summary>
        /// Formats one pair as its own Up() text, its Amount and the Up() text of Object_2.
        /// </summary>
        static string kFU_InvalidPair(HashablePair pair)
        {
            return string.Format(Oblania.UI.Reporting.Strings.Pair_Details_Format, pair.Up(), pair.Amount, pair.Object_2.Up());
        }

    }

    [Description("Unexpected number of linear")]
    public class KernelTrackError_UnexpectedLinear : KernelTrackError<HashableBundle>
    {
        /// <summary>
        /// Compares the bundle's Channels with an expected count, IntegerK. For a non-compound
        /// bundle, IntegerK is UserChannels. For a compound bundle, it is the number of HashPairs
        /// whose shape type is Integer.
        /// </summary>
        public KernelTrackError_UnexpectedLinear(HashableBundle Bundle, int UserChannels, int Index) : base(Bundle, "", "", "", "", "")
        {
            var LinearKernels = Bundle.Channels;
            var IntegerK = !Bundle.IsCompound
                ? UserChannels
                : Bundle.HashPairs.Where(v => v.HashShapeType == HashablePair.HashParameterType.Integer).Count();
            this.Description = this.GetErrorHash();

            this.InvalidTitle = string.Format(Oblania.UI.Reporting.Strings.Unexpected_Number_Of_Kernel_Channels, new object[0]);
            // When the counts match, only Description and InvalidTitle are set.
            if (IntegerK != LinearKernels)
            {
                this.Details = string.Format(Oblania.UI.Reporting.Strings.Hidden_Pathchain_Explaination, Bundle.Up()
                    , UserChannels
                    , Bundle.Channels
                    , Index);

                this.InvalidSpecifically = string.Format(Oblania.UI.Reporting.Strings.Unexpected_Number_Of_Channels, new object[0]);
                // Example: a compound bundle with three Integer pairs and Channels of 2 gives
                // IntegerK 3 > 2, so this branch runs, and its consequence and action texts name
                // Index + 1.
                if (IntegerK > LinearKernels)
                {
                    this.InvalidDescription = string.Format(Oblania.UI.Reporting.Strings.Invalid_Bundle_Explaination, IntegerK, Index, Bundle.Name);

                    this.InvalidConsequence = string.Format(Oblania.UI.Reporting.Strings.Subsequent_Bound_Explaination, Index + 1);
                    this.InvalidAction = string.Format(Oblania.UI.Reporting.Strings.Subsequent_Bound_Explaination, Index + 1);

                    this.InvalidCaution = string.Format(Oblania.UI.Reporting.Strings.Subsequent_Explaination_Fix, IntegerK, Index, Index + 1);
                }
                else if (LinearKernels > IntegerK)
                {
                    this.InvalidDescription = string.Format(Oblania.UI.Reporting.Strings.Invalid_Bundle_Explaination, IntegerK, LinearKernels, Bundle.Name);

                    this.InvalidConsequence = string.Format(Oblania.UI.Reporting.Strings.Subsequent_Annihilation_Explaination, new object[0]);
                    this.InvalidAction = string.Format(Oblania.UI.Reporting.Strings.Annihilation_Decision_Fix, new object[0]);

                    this.InvalidCaution = string.Format(Oblania.UI.Reporting.Strings.Subsequent_Annihilation_Caution, IntegerK, LinearKernels);
                }


            }
        }
    }

    [Description("Too many Linear")]
    public class KernelTrackError_TooManyLinear : KernelTrackError<HashableBundle>
    {
        public KernelTrackError_TooManyLinear(HashableBundle Bundle) : base(Bundle, "", "", "", "", "")
        {
            this.Description = this.GetErrorHash();

            this.Details = string.Format(Oblania.UI.Reporting.Strings.Tightly_Confined_Precondition_Error, Bundle.Channels, Bundle.Up());
            this.InvalidDescription = string.Format(Oblania.UI.Reporting.Strings.Tightly_Confined_Explanation, new object[0]);

            // The action text gets the number of channels above 40: for example, 46 channels gives
            // 6, and a count of 40 or fewer gives zero or a negative number.
            this.InvalidAction = string.Format(Oblania.UI.Reporting.Strings.GtAction_Explanation, Bundle.Channels - 40);
        }
    }
}
