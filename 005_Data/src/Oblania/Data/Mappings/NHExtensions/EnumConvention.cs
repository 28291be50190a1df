/*
 * Property convention that gives every mapped property whose type is an enum that enum type as its
 * custom NHibernate type.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.Instances;

namespace Oblania.Data.Mappings.NHExtensions
{
    public class EnumConvention : IPropertyConvention, IPropertyConventionAcceptance
    {
        public void Apply(IPropertyInstance instance)
        {
            instance.CustomType(instance.Property.PropertyType);
        }

        public void Accept(FluentNHibernate.Conventions.AcceptanceCriteria.IAcceptanceCriteria<IPropertyInspector> criteria)
        {
            // Only enum-typed properties pass this filter, so all other properties keep their
            // default mapping.
            criteria.Expect(uy => uy.Property.PropertyType.IsEnum);
        }
    }
}
