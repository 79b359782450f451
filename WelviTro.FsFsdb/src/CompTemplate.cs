/*
 * Plain container for a competition template: a version number, general attributes, categories and
 * team definitions keyed by name, and scoring formula settings.
 */
namespace WelviTro.FsFsdb {

using System.Collections.Generic;

public class CompTemplate {
    public int Version { get; set; }
    public Dictionary<string, string> Attributes { get; set; }
    public SortedDictionary<string, CompCategory>    Categories       { get; set; }
    public SortedDictionary<string, CompTeamDefinition> TeamDefinitions  { get; set; }
    public Dictionary<string, string> ScoringFormula { get; set; }
}
}
