/*
 * One entry of the setup program's language choice: a language code that WorldI18n.Get accepts and
 * the language's name in its own script. A list control shows the entry through ToString.
 */
namespace VargarInstaller
{
    internal class LangItem
    {
        public readonly string Code;
        public readonly string Label;

        public LangItem(string code, string label)
        {
            Code = code;
            Label = label;
        }

        public override string ToString()
        {
            return Label;
        }
    }
}
