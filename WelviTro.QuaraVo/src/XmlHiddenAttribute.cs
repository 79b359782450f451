namespace WelviTro.QuaraVo
{
    using System;

    /// <summary>
    /// Marks a property that Util.XmlElement leaves out of the element it writes.
    /// </summary>
    [AttributeUsage( AttributeTargets.Property )]
    public class XmlHiddenAttribute : Attribute
    {
    }
}
