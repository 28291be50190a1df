/*
 * Maps UsbDevice as a subclass stored in its own joined table and loaded eagerly.
 */
using FluentNHibernate.Mapping;

public class ProductVariantMap : SubclassMap<UsbDevice>
{
    public ProductVariantMap()
    {
        Table(StringTable.Get(2006));
        Not.LazyLoad();
    }
}
