/*
 * Orders categories so each comes after the category named by its Filter_from_category, walking a
 * name-keyed dependency graph depth-first with an explicit stack.
 */
using System.Collections.Generic;

namespace WelviTro.FsFsdb.FsdbUtil
{
    public static class TopologicalCategorySorter
    {
        public static List<CompCategory> Sort(List<CompCategory> items)
        {
            var nameToItem = new Dictionary<string, CompCategory>();
            // When names repeat, the last item wins, so the result holds one entry per distinct
            // name.
            foreach (var cat in items) nameToItem[cat.Name] = cat;

            var adjacency = new Dictionary<string, List<string>>();
            foreach (var cat in items)
            {
                // An empty source, or one not in the list, adds no edge, so that category has no
                // dependency.
                if (!string.IsNullOrEmpty(cat.Filter_from_category) && nameToItem.ContainsKey(cat.Filter_from_category))
                {
                    if (!adjacency.ContainsKey(cat.Name)) adjacency[cat.Name] = new List<string>();
                    adjacency[cat.Name].Add(cat.Filter_from_category);
                }
            }

            var visited = new Dictionary<string, object>();
            var inProgress = new HashSet<string>();
            var result = new List<CompCategory>();

            foreach (var cat in items)
            {
                if (visited.ContainsKey(cat.Name)) continue;

                var stack = new Stack<string>();
                stack.Push(cat.Name);

                while (stack.Count > 0)
                {
                    // A node stays on the stack until its source is emitted and is popped only on
                    // a pass that pushes nothing new.
                    var current = stack.Peek();
                    inProgress.Add(current);
                    bool dependenciesDone = true;

                    if (adjacency.ContainsKey(current))
                    {
                        foreach (var dep in adjacency[current])
                        {
                            // A source that is still being processed closes a cycle and is not pushed again.
                            if (!visited.ContainsKey(dep) && !inProgress.Contains(dep))
                            {
                                stack.Push(dep);
                                dependenciesDone = false;
                            }
                        }
                    }

                    // Emitting only after the source guarantees ordering: if B filters from A, A
                    // is added before B.
                    if (dependenciesDone)
                    {
                        if (!visited.ContainsKey(current))
                        {
                            result.Add(nameToItem[current]);
                            visited.Add(current, null);
                        }
                        stack.Pop();
                    }
                }
            }

            // A cycle such as A from B and B from A, starting at A, yields B then A.
            return result;
        }
    }
}
