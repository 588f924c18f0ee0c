// Replacement for AgiliTrain.PhoneyTools' InputPanelProvider and its requirements, which no
// registry here serves: written from their callers in src/, compiled into the app.
using System.Windows.Input;

namespace AgiliTrain.PhoneyTools
{
    public enum InputPanelKeyboard
    {
        NumbersAndPunctuation
    }

    public enum InputPanelSpecialKeys
    {
        None
    }

    /// <summary>
    /// What a text box asks of the phone's on-screen keyboard.
    /// </summary>
    public class InputPanelRequirements
    {
        public InputPanelKeyboard KeyboardType { get; set; }

        public bool AutoCorrect { get; set; }

        public InputPanelSpecialKeys SpecialKeys { get; set; }
    }

    public static class InputPanelProvider
    {
        /// <summary>
        /// The input scope whose keyboard fits the requirements.
        /// </summary>
        public static InputScope GetInputScope(InputPanelRequirements requirements)
        {
            // The phone's Number scope is the keyboard of numbers and symbols, without
            // auto-correction or extra keys.
            var name = requirements.KeyboardType == InputPanelKeyboard.NumbersAndPunctuation
                ? InputScopeNameValue.Number
                : InputScopeNameValue.Default;

            var scope = new InputScope();
            scope.Names.Add(new InputScopeName { NameValue = name });
            return scope;
        }
    }
}
