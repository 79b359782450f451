/*
 * Models scoring categories and the selectors that pick participants into them, and converts both
 * to and from the GaltaVoCategory XML. A category read from XML takes its settings and builds one
 * CompCategorySelector per selector element. CreateXml writes the category back by replacing the
 * element of the same name and asking each selector to append its own element. Setters for name,
 * filter flag and discard factor raise Modified. Each selector holds one or more required values,
 * stored as a single requiredValue attribute or as a '|'-joined requiredValues attribute.
 */
namespace WelviTro.FsFsdb{
using System;
using System.Collections.Generic;
using System.Xml;
using WelviTro.QuaraVo;
using System.Globalization;

public class CompCategory {
    private string _name;
    private Boolean _use_filter;
    private Decimal _discard_factor;

    public CompCategory() { }

    public CompCategory(XmlNode xml) {

        XmlElement xe_GaltaVoCategory = xml as XmlElement;

        // A missing name reads as an empty string. use_filter falls back to false when it is
        // absent or not accepted by Util.ParseBool.
        Name = xe_GaltaVoCategory.GetAttribute("name");
        bool use_filter;
        if (xe_GaltaVoCategory.HasAttribute("use_filter") && Util.ParseBool(xe_GaltaVoCategory.GetAttribute("use_filter"), out use_filter))
            Use_filter = use_filter;
        else
            Use_filter = false;

        // Empty when absent; ToString shows an empty source as Overall.
        Filter_from_category = xe_GaltaVoCategory.HasAttribute("filter_from") ? xe_GaltaVoCategory.GetAttribute("filter_from") : "";
        
        //It is possible that a discard factor is both set both as "ftv_factor" and as "discard_factor". 
        //Now, in that case, only "ftv_factor" will be used. Should not happen though.
        double val;
        // Either value is parsed as a double and converted to decimal, and with neither the factor
        // is zero. CreateXml always writes ftv_factor, so a file holding only discard_factor is
        // saved back under ftv_factor.
        if (xe_GaltaVoCategory.HasAttribute("ftv_factor") && Util.ParseDouble(xe_GaltaVoCategory.GetAttribute("ftv_factor"), out val))
            Discard_factor = (decimal)val;
        else if (xe_GaltaVoCategory.HasAttribute("discard_factor") && Util.ParseDouble(xe_GaltaVoCategory.GetAttribute("discard_factor"), out val))
            Discard_factor = (decimal)val;
        else
            Discard_factor = Decimal.Zero;

        Selectors = new List<CompCategorySelector>();
        XmlNodeList xnl = xe_GaltaVoCategory.SelectNodes("GaltaVoCategorySelectors/GaltaVoCategorySelector");
        foreach (XmlNode xm in xnl)
            Selectors.Add(new CompCategorySelector(xm));

        // Cleared last because the setters above raised it.
        Modified = false;
    }

    /// <summary>
    /// Starts with no selectors and filters from Overall. Modified is not cleared here, and
    /// assigning Name from null raises it, so such a category starts out modified.
    /// </summary>
    public CompCategory(Boolean useFilter, Decimal discard_factor) {
        Name = "";
        Use_filter = useFilter;
        Discard_factor = discard_factor;
        Selectors = new List<CompCategorySelector>();
        Filter_from_category = "Overall";
    }

    public String Name {
        get => _name;
        set {
            Modified |= !value.Equals(_name);
            _name = value;
        }
    }

    public Boolean Use_filter {
        get => _use_filter;
        set {
            Modified |= value != _use_filter;
            _use_filter = value;
        }
    }

    public Decimal Discard_factor {
        get => _discard_factor;
        set {
            Modified |= (value != _discard_factor);
            _discard_factor = value;
        }
    }

    public List<CompCategorySelector> Selectors {
        get;
        set;
    }

    public Boolean Modified {
        get;
        set;
    }

    public string Filter_from_category {
        get;
        set;
    }

    public XmlElement CreateXml(XmlElement xe_competition) {

        // Xml
        NumberFormatInfo nfi = NumberFormatInfo.InvariantInfo;

        // Finds or creates the GaltaVoCategories container, then removes the first element with
        // the same name and appends a fresh one, so a saved category moves to the end.
        XmlElement xe_comp_cats = xe_competition.SelectSingleNode("GaltaVoCategories") as XmlElement;
        if (xe_comp_cats == null) {
            xe_comp_cats = xe_competition.OwnerDocument.CreateElement("GaltaVoCategories");
            xe_competition.AppendChild(xe_comp_cats);
        }

        XmlElement xe_comp_cat = null;
        foreach (XmlElement xe_existing in xe_comp_cats.SelectNodes("GaltaVoCategory"))
            if (xe_existing.GetAttribute("name") == Name) {
                xe_comp_cat = xe_existing;
                break;
            }
        if (xe_comp_cat != null)
            xe_comp_cats.RemoveChild(xe_comp_cat);

        xe_comp_cat = xe_comp_cats.OwnerDocument.CreateElement("GaltaVoCategory");
        xe_comp_cats.AppendChild(xe_comp_cat);

        // Xml attributes
        xe_comp_cat.SetAttribute("name", Name);
        // bool.ToString writes 'True' or 'False'; filter_from is written only when filtering is
        // on.
        xe_comp_cat.SetAttribute("use_filter", Use_filter.ToString());
        if (Use_filter)
            xe_comp_cat.SetAttribute("filter_from", Filter_from_category);
        // The invariant culture keeps '.' as the decimal separator, so 0.25 is stored as '0.25' on
        // any locale.
        String discard_factor = Discard_factor.ToString("G", nfi);
        xe_comp_cat.SetAttribute("ftv_factor", discard_factor);

        // Each selector adds itself under a GaltaVoCategorySelectors child of the new element.
        foreach (CompCategorySelector compCategorySelector in Selectors) {
            compCategorySelector.createCategorySelectorXml(xe_comp_cat);
        }

        return xe_comp_cat;
    }

    public override string ToString() {
        String selectors = "";
        foreach (CompCategorySelector compCategorySelector in Selectors)
            selectors += compCategorySelector.ToString() + ", ";
        // Drops the trailing ', ' left by the loop.
        if (selectors.Length > 0)
            selectors = selectors.Substring(0, selectors.Length - 2);

        string using_filter = string.Format("filter ({0})", string.IsNullOrEmpty(Filter_from_category) ? "Overall" : Filter_from_category);

        // The factor is shown as a truncated percentage: 0.25 gives 25% and 0.333 gives 33%.
        return string.Format("{0}: Selectors: {1} / Scoring: {2} / Discard factor: {3}%", 
            Name, selectors, Use_filter ? using_filter : "separate", (int)(100*Discard_factor));
    }
}

public class CompCategorySelector
{
    /// <summary>
    /// Read from XML by member name through Enum.Parse, so stored text must match these names;
    /// Enum.Parse also accepts the numeric values as text.
    /// </summary>
    public enum Comparators
    {
        equals = 1,
        begins_with = 2,
        contains = 3
    }
    public string AttributeName { get; set; }
    
    public Comparators Comparator { get; set; }
    
    public List<string> RequiredValues { get; set; }
    
    /// <summary>
    /// Neither the XML constructor nor createCategorySelectorXml reads or writes this flag.
    /// </summary>
    public bool IsBoolean {  get; set; } //So a boolean-as-text can be edited as a dropdown. It should be saved in XML as text.

    /// <summary>
    /// Single-value view of RequiredValues. Setting replaces the whole list with one value, and
    /// null is ignored, leaving the list unchanged. Getting returns the first value, or an empty
    /// string for a null or empty list.
    /// </summary>
    public string RequiredValue
    {
        set 
        {
            if (value == null)
                return;
            if (RequiredValues == null) RequiredValues = new List<String>();
            RequiredValues.Clear();
            RequiredValues.Add(value);
        }
        get
        {
            if (RequiredValues == null || RequiredValues.Count <= 0)
                return String.Empty;
            return RequiredValues[0];
        }
    }

    public CompCategorySelector()
    {
        RequiredValues = new List<String>();
    }

    public CompCategorySelector(String attributeName, Comparators comparator, String requiredValue, bool isBoolean = false)
    {
        AttributeName = attributeName;
        Comparator = comparator;
        RequiredValues = new List<String>() {requiredValue};
        IsBoolean = isBoolean;
    }

    public CompCategorySelector(XmlNode xml)
    {
        XmlElement xe_GaltaVoCategorySelector = xml as XmlElement;

        AttributeName = xe_GaltaVoCategorySelector.GetAttribute("attributeName");
        // A missing or unknown comparator makes Enum.Parse throw ArgumentException.
        Comparator = (Comparators)Enum.Parse(typeof(Comparators), xe_GaltaVoCategorySelector.GetAttribute("comparator"));

        String mulitValue = xe_GaltaVoCategorySelector.GetAttribute("requiredValues");
        // A non-empty requiredValues attribute wins: it is split on '|' and empty pieces are
        // dropped, so 'A||B|' gives A and B. Otherwise the list holds the single requiredValue,
        // which is an empty string when that attribute is absent too.
        if (!String.IsNullOrEmpty(mulitValue))
        {
            RequiredValues = new List<String>(); 
            String[] splitValues = mulitValue.Split('|');
            foreach (String splitValue in splitValues)
            {
                if (!String.IsNullOrEmpty(splitValue)) {
                    RequiredValues.Add(splitValue);
                }
            }
        }
        else
            RequiredValues = new List<String>() {xe_GaltaVoCategorySelector.GetAttribute("requiredValue")};

    }

    /// <summary>
    /// Creates the GaltaVoCategorySelectors container on first use and appends a new selector
    /// element to it.
    /// </summary>
    public XmlElement createCategorySelectorXml(XmlElement xe_category)
    {

        XmlElement xe_selectors = xe_category.SelectSingleNode("GaltaVoCategorySelectors") as XmlElement;
        if (xe_selectors == null)
        {
            xe_selectors = xe_category.OwnerDocument.CreateElement("GaltaVoCategorySelectors");
            xe_category.AppendChild(xe_selectors);
        }

        XmlElement xe_selector = xe_category.SelectSingleNode("GaltaVoCategorySelector[@attributeName='" + AttributeName + "']") as XmlElement;
        if (xe_selector != null)
            xe_selectors.RemoveChild(xe_selector);

        xe_selector = xe_selectors.OwnerDocument.CreateElement("GaltaVoCategorySelector");
        xe_selectors.AppendChild(xe_selector);

        // Xml attributes
        xe_selector.SetAttribute("attributeName", AttributeName);
        xe_selector.SetAttribute("comparator", Comparator.ToString());
        // Two or more values go into requiredValues joined by '|', exactly one goes into
        // requiredValue, and an empty list writes neither; the XML constructor reads these same
        // two forms back.
        if (RequiredValues != null && RequiredValues.Count > 1)
            xe_selector.SetAttribute("requiredValues", String.Join("|", RequiredValues.ToArray()));
        else if (RequiredValues != null && RequiredValues.Count == 1)
            xe_selector.SetAttribute("requiredValue", RequiredValue);

        return xe_selector;
    }

    public override string ToString()
    {
        string stringDefinition;

        // Known attribute names are shown by their label, others by the raw name.
        Dictionary<string, string> labels = GetLabels();
        if (labels.ContainsKey(AttributeName))
            stringDefinition = labels[AttributeName];
        else
            stringDefinition = AttributeName;

        stringDefinition += " " + Comparator + " ";

        // Values read as an English list: one as it is, two joined by 'or', more as 'A, B, or C'.
        // E.g. nat_code_ioc, equals, GER and AUT reads 'Nation code equals GER or AUT'.
        if (RequiredValues == null || RequiredValues.Count == 0)
            stringDefinition += string.Empty; // Should not happen, but might if RequiredValues is changed intenrally somehow
        else if (RequiredValues.Count == 1)
            stringDefinition += RequiredValues[0];
        else if (RequiredValues.Count == 2)
            stringDefinition += RequiredValues[0] + " or " + RequiredValues[1];
        else
        {
            List<String> firstPart = RequiredValues.GetRange(0, RequiredValues.Count-1);
            stringDefinition += String.Join(", ", firstPart.ToArray()) + ", or " + RequiredValues[RequiredValues.Count-1];
        }
        return stringDefinition;
        
    }

    /// <summary>
    /// Builds a new dictionary on each call; attribute names without an entry are shown unchanged
    /// by ToString.
    /// </summary>
    public static Dictionary<string, string> GetLabels()
    {
        return new Dictionary<string, string>
        {
            { "fai_licence", "Has valid FAI licence" },
            { "nat_code_ioc", "Nation code" },
        };
    }


}
}
