/*
 * Drives a ship-log model by voice and reports back through speech. The constructor hands the
 * model to Init, which tunes a synthesizer, registers one action per grammar rule in the commands
 * dictionary, loads the "menu" and "keyBinding" rules from Grammar.xml, and then starts continuous
 * listening. Each recognized phrase is routed by its rule name to the matching action, which
 * either changes the model or simulates a key press. The public speaking methods use the same
 * synthesizer.
 */
using System;
using System.Collections.Generic;
using System.Speech.Recognition;
using System.Speech.Synthesis;
using System.Threading.Tasks;
using System.Windows.Forms;
using ShipsLog.Model;
using InputManager;
namespace Verball {
    public class Verbliser :IDisposable{
		#region Fields (4) 

		private KeysConverter KeyConverter = new KeysConverter();
		private ShipsModelControl model;
		private SpeechRecognitionEngine recognizer;
		private SpeechSynthesizer synthia;
		private Task worker;

		#endregion Fields 

		#region Constructors (1) 

		public Verbliser(ShipsModelControl model) {
			this.model = model;
			Init();
		}

		#endregion Constructors 

		#region Methods (7) 

		// Private Methods (2) 

		/// <summary>
		/// Initializes and starts the voice recognition engine
		/// </summary>
		private void Init() {
			// initilaize the voice synthesis engine
			try {
				synthia = new SpeechSynthesizer();
				// Convert.ToInt32 rounds to the nearest value, so a volume of 100 becomes 80.
				synthia.Volume = Convert.ToInt32(0.8 * synthia.Volume);
				synthia.SetOutputToDefaultAudioDevice();
				// The cast truncates toward zero, so a rate of 5 becomes 2 and -10 becomes -4.
				synthia.Rate = (int)(synthia.Rate * 0.4);
				//start voice recognition engine

				recognizer = new SpeechRecognitionEngine();
				recognizer.LoadGrammarCompleted += new EventHandler<LoadGrammarCompletedEventArgs>(recognizer_LoadGrammarCompleted);
				recognizer.SpeechRecognized += new EventHandler<SpeechRecognizedEventArgs>(recognizer_SpeechRecognized);
				//create all commands
				commands["menu"]= s =>{
					// Text that matches no case changes nothing.
					switch (s.Text) {
						case "status":
							model.MenueMode = (int)ShipsModelControl.MenuModes.Status;
						break;
						case "navigation":
							model.MenueMode = (int)ShipsModelControl.MenuModes.Navigation;
						break;
						case "commodities":
							model.MenueMode = (int)ShipsModelControl.MenuModes.Commodities;
						break;
						case "recommendation":
							model.MenueMode = (int)ShipsModelControl.MenuModes.Recommendation;
						break;
						case "update":
							model.Update();
						break;
						case "exit":
							model.MenueMode = (int)ShipsModelControl.MenuModes.Exit;
						break;
						case "eject":
							model.Eject();
							// Speak blocks this handler until the word has been spoken.
							synthia.Speak("whoops");
						break;
					}
				};

				commands["keyBinding"]= s =>{
					try {
						// The "KeyPress" semantic value must be a key name that KeysConverter
						// accepts; otherwise the catch drops the phrase and no key is pressed.
						string k = s.Semantics["KeyPress"].Value.ToString();
						Keys key = (Keys)KeyConverter.ConvertFromString(k);
						Keyboard.KeyPress(key, 100);
					} catch (Exception ex) {
					} };
				//load the grammar
				var menu = new Grammar("./Grammar.xml", "menu");
                    menu.Name = "menu";
				recognizer.LoadGrammar(menu);
				var keyBinding = new Grammar("./Grammar.xml", "keyBinding");
                    keyBinding.Name = "keyBinding";
				recognizer.LoadGrammar(keyBinding);
				// Every action is registered before listening starts, so no result can arrive for
				// a rule without an action.
				recognizer.SetInputToDefaultAudioDevice();
				// Multiple mode keeps recognizing after each phrase instead of stopping after the
				// first.
				recognizer.RecognizeAsync(RecognizeMode.Multiple);
			} catch (Exception ex) {
				// This releases whichever engines were already created and then rethrows, so the
				// constructor fails.
				Dispose();
				throw;
			}
		}


		/// <summary>
		/// Called when a spoken phrase has been recognized
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void recognizer_SpeechRecognized(object sender, SpeechRecognizedEventArgs e) {
            // Results from a rule with no registered action are ignored.
            if (commands.ContainsKey(e.Result.Grammar.RuleName))
				commands[e.Result.Grammar.RuleName](e.Result);
		}

		/// <summary>
		/// Called when a grammar has finished loading
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void recognizer_LoadGrammarCompleted(object sender, LoadGrammarCompletedEventArgs e) {
		}





		#region Dispose
		public void Dispose() {
			// These null checks are needed because Init can fail before either engine exists.
			if (this.recognizer != null)
				this.recognizer.Dispose();
			if (this.synthia != null)
				this.synthia.Dispose();
		}
		#endregion 







		#endregion Methods 
		/// <summary>
		/// This field initializer runs before the constructor body, so the dictionary already
		/// exists when Init fills it.
		/// </summary>
		Dictionary<string, Action<RecognitionResult>> commands = new Dictionary<string, Action<RecognitionResult>>();
		string updateSsml = @"<?xml version=""1.0""?><speak version=""1.0"" xmlns=""http://www.w3.org/2001/10/synthesis"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:schemaLocation=""http://www.w3.org/2001/10/synthesis http://www.w3.org/TR/speech-synthesis/synthesis.xsd"" xml:lang=""en-GB"">Profile Updated</speak>";
		public void UpdateSucessfull() {
			synthia.SpeakSsml(updateSsml);
		}
		public void Say(string text) {
			synthia.Speak(text);
		}
	}
}
