// Stand-in of the XNA Framework 1.0 effect: built from the .fx source, whose global variables are
// its parameters and whose first technique, with its passes, is the current one. Nothing is compiled.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Microsoft.Xna.Framework.Graphics
{
    public class Effect : GraphicsResource
    {
        readonly GraphicsDevice graphicsDevice;

        internal Effect(GraphicsDevice graphicsDevice, string source)
        {
            this.graphicsDevice = graphicsDevice;
            // A global is a declaration at the start of a line: a type, a name, then ';' or '='.
            foreach (Match match in Regex.Matches(source, @"^(\w+)\s+(\w+)\s*[;=]", RegexOptions.Multiline))
                Parameters.Add(new EffectParameter(match.Groups[2].Value));
            string firstTechnique = Regex.Split(source, @"^technique\b", RegexOptions.Multiline)[1];
            foreach (Match match in Regex.Matches(firstTechnique, @"\bpass\s+\w+"))
                CurrentTechnique.Passes.Add(new EffectPass());
        }

        public EffectParameterCollection Parameters { get; } = new EffectParameterCollection();
        public EffectTechnique CurrentTechnique { get; } = new EffectTechnique();

        public void Begin()
        {
            graphicsDevice.Effect = this;
        }

        public void End()
        {
            graphicsDevice.Effect = null;
        }
    }

    public class EffectParameterCollection : List<EffectParameter>
    {
        /// <summary>
        /// Null for a name that the effect does not declare.
        /// </summary>
        public EffectParameter this[string name] => Find(parameter => parameter.Name == name);
    }

    public class EffectParameter
    {
        internal EffectParameter(string name)
        {
            Name = name;
        }

        internal string Name { get; }
        internal object Value { get; private set; }

        /// <summary>
        /// One method for the framework's overloads: the matrix, float, int, vector and texture.
        /// </summary>
        public void SetValue(object value)
        {
            Value = value;
        }
    }

    public class EffectTechnique
    {
        public List<EffectPass> Passes { get; } = new List<EffectPass>();
    }

    public class EffectPass
    {
        public void Begin()
        {
        }

        public void End()
        {
        }
    }
}
