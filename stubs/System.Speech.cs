// Stand-in for System.Speech, which Mono lacks. The microphone and the speaker are devices:
// standard input stands in for the microphone, each typed line being one spoken phrase, and
// standard output for the speaker, each spoken text being one line.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
namespace System.Speech.Recognition {
	public enum RecognizeMode { Single, Multiple }

	public class SemanticValue {
		internal Dictionary<string, SemanticValue> Items = new Dictionary<string, SemanticValue>();
		public object Value { get; internal set; }
		public SemanticValue this[string key] { get { return Items[key]; } }
	}

	/// <summary>
	/// One rule of an SRGS file: each item is a phrase, and each out.Name="value"; in its tag a
	/// semantic value.
	/// </summary>
	public class Grammar {
		internal Dictionary<string, SemanticValue> Phrases = new Dictionary<string, SemanticValue>();
		public string Name { get; set; }
		public string RuleName { get; private set; }

		public Grammar(string path, string ruleName) {
			RuleName = ruleName;
			XNamespace srgs = "http://www.w3.org/2001/06/grammar";
			var rule = XDocument.Load(path).Root.Elements(srgs + "rule").Single(r => (string)r.Attribute("id") == ruleName);
			foreach (var item in rule.Descendants(srgs + "item")) {
				var semantics = new SemanticValue();
				foreach (Match m in Regex.Matches((string)item.Element(srgs + "tag") ?? "", @"out\.(\w+)\s*=\s*""([^""]*)"";"))
					semantics.Items[m.Groups[1].Value] = new SemanticValue { Value = m.Groups[2].Value };
				Phrases[string.Concat(item.Nodes().OfType<XText>()).Trim()] = semantics;
			}
		}
	}

	public class RecognitionResult {
		public string Text { get; internal set; }
		public Grammar Grammar { get; internal set; }
		public SemanticValue Semantics { get; internal set; }
	}

	public class SpeechRecognizedEventArgs : EventArgs {
		public RecognitionResult Result { get; internal set; }
	}

	public class LoadGrammarCompletedEventArgs : EventArgs {
	}

	public class SpeechRecognitionEngine : IDisposable {
		private List<Grammar> grammars = new List<Grammar>();
		private TextReader input;
		private volatile bool disposed;

		public event EventHandler<SpeechRecognizedEventArgs> SpeechRecognized;
		/// <summary>
		/// Raised by asynchronous loads only, which this stand-in does not have.
		/// </summary>
		public event EventHandler<LoadGrammarCompletedEventArgs> LoadGrammarCompleted;

		public void LoadGrammar(Grammar grammar) {
			grammars.Add(grammar);
		}

		public void SetInputToDefaultAudioDevice() {
			input = Console.In;
		}

		/// <summary>
		/// Reads the typed lines on a background thread and raises SpeechRecognized for each that
		/// is a phrase of a loaded grammar, ignoring case and surrounding spaces.
		/// </summary>
		public void RecognizeAsync(RecognizeMode mode) {
			new Thread(() => {
				string line;
				while ((line = input.ReadLine()) != null && !disposed) {
					var spoken = line.Trim();
					foreach (var grammar in grammars) {
						var phrase = grammar.Phrases.Keys.FirstOrDefault(p => string.Equals(p, spoken, StringComparison.OrdinalIgnoreCase));
						if (phrase == null)
							continue;
						var result = new RecognitionResult { Text = phrase, Grammar = grammar, Semantics = grammar.Phrases[phrase] };
						SpeechRecognized?.Invoke(this, new SpeechRecognizedEventArgs { Result = result });
						if (mode == RecognizeMode.Single)
							return;
						break;
					}
				}
			}) { IsBackground = true }.Start();
		}

		public void Dispose() {
			disposed = true;
		}
	}
}

namespace System.Speech.Synthesis {
	public class SpeechSynthesizer : IDisposable {
		public int Volume { get; set; } = 100;
		public int Rate { get; set; }

		public void SetOutputToDefaultAudioDevice() {
		}

		public void Speak(string textToSpeak) {
			Console.WriteLine(textToSpeak);
		}

		/// <summary>
		/// Speaks the text of the SSML document.
		/// </summary>
		public void SpeakSsml(string textToSpeak) {
			Speak(Xml.Linq.XDocument.Parse(textToSpeak).Root.Value);
		}

		public void Dispose() {
		}
	}
}
