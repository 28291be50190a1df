/*
 * Pairs a compatibility type with a title taken from the Description attribute on its enum member.
 */
using System;
using System.ComponentModel;
using Oblania.Data.Entities;

public class CompatibilityDescriptor
{
    public string Title { get; set; }
    public LocationMetaData.CompatibilityTypes CompatibilityType { get; set; }
    public CompatibilityDescriptor(LocationMetaData.CompatibilityTypes cTypes)
    {
        CompatibilityType = cTypes;
        Type type = typeof(LocationMetaData.CompatibilityTypes);
        // Each value passed must be a named member with a DescriptionAttribute, or indexing
        // memInfo or attributes throws.
        System.Reflection.MemberInfo[] memInfo = type.GetMember(cTypes.ToString());
        object[] attributes = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
        string description = ((DescriptionAttribute)attributes[0]).Description;
        Title = description;
    }
}
