/*
 * Fluent NHibernate property convention that accepts only enum-typed properties and maps each one
 * with its own enum type as the custom type.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.AcceptanceCriteria;
using FluentNHibernate.Conventions.Instances;

public class EnumPropertyConvention : IPropertyConvention,IPropertyConventionAcceptance
{
    public void Apply(IPropertyInstance instance)
    {
        instance.CustomType(instance.Property.PropertyType);
    }

    public void Accept(IAcceptanceCriteria<IPropertyInspector> criteria)
    {
        criteria.Expect(aos => aos.Property.PropertyType.IsEnum);
    }
}
