// Stand-in for the person holding the phone: every dialog, alert and popup is printed, then answered
// with what the user gives (tests and the start's command line set the answers); by default the accept
// (first) button.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandIn
{
    public static class User
    {
        static readonly List<KeyValuePair<string, string>> answers = new List<KeyValuePair<string, string>>();

        /// <summary>Every dialog seen, as printed.</summary>
        public static readonly List<string> Seen = new List<string>();

        public static Action<string> Print = Console.WriteLine;

        /// <summary>From now on, a dialog whose title, message or buttons contain <paramref name="match"/> is
        /// answered with <paramref name="answer"/> (a button's text, or the text typed into a prompt).</summary>
        public static void Answer(string match, string answer)
        {
            lock (answers) answers.Insert(0, new KeyValuePair<string, string>(match, answer));
        }

        public static void Reset()
        {
            lock (answers) answers.Clear();
            lock (Seen) Seen.Clear();
        }

        /// <summary>Prints the dialog and gives the user's answer, or <paramref name="fallback"/>.</summary>
        public static string Choose(string kind, string title, string message, string fallback, params string[] buttons)
        {
            var shown = new[] { title, message }.Concat(buttons).Where(s => !string.IsNullOrEmpty(s)).ToList();
            string answer = fallback;
            lock (answers)
                foreach (var rule in answers)
                    if (shown.Any(s => s.Contains(rule.Key))) { answer = rule.Value; break; }
            Show($"[{kind}] {title} | {message} [{string.Join(" / ", buttons.Where(b => !string.IsNullOrEmpty(b)))}] -> {answer}");
            return answer;
        }

        public static void Show(string line)
        {
            lock (Seen) Seen.Add(line);
            Print(line);
        }
    }
}
