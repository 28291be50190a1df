/*
 * Entity with an Int32 key and a title. Virtual members let NHibernate build proxies for it.
 */
using System;

public class LookupEntry
{
    public virtual Int32 Key { get; set; }
    public virtual string Title { get; set; }
}
