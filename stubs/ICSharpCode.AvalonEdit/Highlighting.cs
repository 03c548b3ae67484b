// Stand-in for AvalonEdit's syntax highlighting definitions (AvalonEdit is not served on any
// registry), written from the designer's calls: an .xshd file is read into a definition whose main
// rule set holds a rule per <Rule> and per <Keywords> group, with the colours it names. Nothing draws it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    /// <summary>A brush of a highlighting colour.</summary>
    public abstract class HighlightingBrush
    {
        public abstract Brush GetBrush();
    }

    /// <summary>A brush of one fixed colour.</summary>
    public sealed class SimpleHighlightingBrush : HighlightingBrush
    {
        private readonly SolidColorBrush brush;

        public SimpleHighlightingBrush(Color color)
        {
            this.brush = new SolidColorBrush(color);
            this.brush.Freeze();
        }

        public override Brush GetBrush()
        {
            return this.brush;
        }
    }

    /// <summary>How highlighted text looks.</summary>
    public class HighlightingColor
    {
        public string Name { get; set; }

        public HighlightingBrush Foreground { get; set; }
    }

    /// <summary>Text matched by Regex is shown in Color.</summary>
    public class HighlightingRule
    {
        public Regex Regex { get; set; }

        public HighlightingColor Color { get; set; }
    }

    /// <summary>A set of rules.</summary>
    public class HighlightingRuleSet
    {
        public HighlightingRuleSet()
        {
            this.Rules = new List<HighlightingRule>();
        }

        public string Name { get; set; }

        public IList<HighlightingRule> Rules { get; private set; }
    }

    /// <summary>A syntax highlighting definition.</summary>
    public interface IHighlightingDefinition
    {
        string Name { get; }

        HighlightingRuleSet MainRuleSet { get; }
    }

    /// <summary>Resolves definitions that another definition names.</summary>
    public interface IHighlightingDefinitionReferenceResolver
    {
        IHighlightingDefinition GetDefinition(string name);
    }

    /// <summary>Keeps the loaded definitions by name.</summary>
    public class HighlightingManager : IHighlightingDefinitionReferenceResolver
    {
        private static readonly HighlightingManager instance = new HighlightingManager();

        /// <summary>
        /// Starts empty and fills only from loaded files, so in this stub a built-in name such as
        /// "C#" gives null, where AvalonEdit's manager comes with built-in definitions.
        /// </summary>
        private readonly Dictionary<string, IHighlightingDefinition> definitions = new Dictionary<string, IHighlightingDefinition>();

        public static HighlightingManager Instance
        {
            get { return instance; }
        }

        public IHighlightingDefinition GetDefinition(string name)
        {
            IHighlightingDefinition definition;
            return name != null && this.definitions.TryGetValue(name, out definition) ? definition : null;
        }

        internal void Register(IHighlightingDefinition definition)
        {
            if (!string.IsNullOrEmpty(definition.Name))
            {
                this.definitions[definition.Name] = definition;
            }
        }
    }

    /// <summary>A definition read from an .xshd file.</summary>
    internal sealed class XshdHighlightingDefinition : IHighlightingDefinition
    {
        public XshdHighlightingDefinition(string name)
        {
            this.Name = name;
            this.MainRuleSet = new HighlightingRuleSet();
        }

        public string Name { get; private set; }

        public HighlightingRuleSet MainRuleSet { get; private set; }
    }
}

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    /// <summary>Reads .xshd syntax definitions.</summary>
    public static class HighlightingLoader
    {
        public static IHighlightingDefinition Load(XmlReader reader, IHighlightingDefinitionReferenceResolver resolver)
        {
            XElement root = XElement.Load(reader);
            XNamespace ns = root.Name.Namespace;
            XshdHighlightingDefinition definition = new XshdHighlightingDefinition((string)root.Attribute("name"));
            Dictionary<string, HighlightingColor> colors = root.Elements(ns + "Color").ToDictionary(
                element => (string)element.Attribute("name") ?? string.Empty,
                element => ReadColor(element));
            XElement mainRuleSet = root.Elements(ns + "RuleSet").FirstOrDefault(set => set.Attribute("name") == null) ?? root.Elements(ns + "RuleSet").FirstOrDefault();
            if (mainRuleSet != null)
            {
                // Only Rule and Keywords children become rules; Span and Import elements, which
                // AvalonEdit reads as spans and imported rule sets, are passed over here.
                foreach (XElement element in mainRuleSet.Elements())
                {
                    HighlightingColor color = ColorOf(element, colors);
                    if (element.Name == ns + "Rule")
                    {
                        definition.MainRuleSet.Rules.Add(new HighlightingRule { Regex = new Regex(element.Value.Trim(), RegexOptions.IgnorePatternWhitespace), Color = color });
                    }
                    else if (element.Name == ns + "Keywords")
                    {
                        string words = string.Join("|", element.Elements(ns + "Word").Select(word => Regex.Escape(word.Value.Trim())));
                        if (words.Length > 0)
                        {
                            // Keywords here always match regardless of case, while AvalonEdit
                            // matches them by case unless the rule set sets ignoreCase.
                            definition.MainRuleSet.Rules.Add(new HighlightingRule { Regex = new Regex(@"\b(?>" + words + @")\b", RegexOptions.IgnoreCase), Color = color });
                        }
                    }
                }
            }

            // AvalonEdit's loader uses the resolver only to look up referenced definitions and
            // registers nothing; this stub adds the definition to the manager under its name.
            HighlightingManager manager = resolver as HighlightingManager;
            if (manager != null)
            {
                manager.Register(definition);
            }

            return definition;
        }

        private static HighlightingColor ColorOf(XElement element, Dictionary<string, HighlightingColor> colors)
        {
            string name = (string)element.Attribute("color");
            HighlightingColor color;
            if (name != null && colors.TryGetValue(name, out color))
            {
                return color;
            }

            return ReadColor(element);
        }

        private static HighlightingColor ReadColor(XElement element)
        {
            string foreground = (string)element.Attribute("foreground");
            return new HighlightingColor
            {
                Name = (string)element.Attribute("name"),
                Foreground = string.IsNullOrEmpty(foreground) ? null : new SimpleHighlightingBrush((Color)ColorConverter.ConvertFromString(foreground))
            };
        }
    }
}
