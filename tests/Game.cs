// Test helper: starts the example's scene as a fresh start of the app would, in a data folder of
// its own, and writes saves and options with the game's own models.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
	public static readonly string[] RANKS = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
	public Scene Scene;
	public string Folder;
	public List<string> Log = new List<string>();

	public Game(string sFolder = null)
	{
		Folder = Fresh(sFolder);
		Application.logMessageReceived += (sCondition, sStack, eType) => Log.Add((eType == LogType.Exception ? "EXCEPTION " : "") + sCondition + (eType == LogType.Exception ? sStack : ""));
		Scene = new Scene();
		Scene.Start();
		Assert.DoesNotContain(Log, l => l.StartsWith("EXCEPTION"));
	}

	/// <summary>A new start of the app in that data folder (else a new one): the statics of the game and
	/// the stand-ins as a new process has them (no singletons, listeners or platform; empty tables).</summary>
	public static string Fresh(string sFolder = null)
	{
		sFolder = sFolder ?? NewFolder();
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", sFolder);
		foreach (Assembly a in new[] { typeof(GameController).Assembly, typeof(Engine).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
				{
					object value = f.GetValue(null);
					if (value is Delegate || f.Name == "_instance" || f.FieldType.IsInterface) f.SetValue(null, null);
					else if (value is IDictionary d) d.Clear();
					else if (value is IList l && !(value is Array)) l.Clear();
				}
		return sFolder;
	}

	public static string NewFolder()
	{
		string sFolder = Path.Combine(Path.GetTempPath(), "solitaire-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(sFolder);
		return sFolder;
	}

	/// <summary>Runs a command; a refused one returns its message. Any exception fails the test.</summary>
	public string Do(string sCommand)
	{
		string sReply = Scene.Run(sCommand);
		Assert.DoesNotContain(Log, l => l.StartsWith("EXCEPTION"));
		return sReply;
	}

	public string Table { get { return Scene.Table(); } }
	public string Line(string sStart) { return Table.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(sStart)) ?? ""; }
	public string Pile(int n) { return string.Join(" ", Scene.Pile(n - 1)); }
	public string Foundation(int n) { return Scene.Pile(6 + n).LastOrDefault() ?? "--"; }
	public string Board { get { return string.Join("\n", Table.Split('\n').Where(l => l.StartsWith("P") || l.Contains("Waste:"))); } }
	public string TopRow { get { return Table.Split('\n').First(l => l.Contains("Waste:")).Trim(); } }
	public string Waste { get { return string.Join(" ", Scene.WasteCards().Select(Scene.CardName)); } }
	public int Statistic(string sTitle) { return int.Parse(Line(sTitle + ":").Split(':')[1].Trim()); }

	public Game Restart()
	{
		Scene.Quit();
		return new Game(Folder);
	}

	public SolitaireController Model
	{
		get { return (SolitaireController)typeof(GameController).GetField("_solitaireController", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Scene._gameController); }
	}

	public static void WritePrefs(string sFolder, params string[] lines)
	{
		File.WriteAllLines(Path.Combine(sFolder, "PlayerPrefs.txt"), lines);
	}

	public static CardModel Card(string sName)
	{
		string s = sName.TrimEnd('#');
		CardModel card = new CardModel((CardModel.Suit)"SCDH".IndexOf(s[s.Length - 1]), (CardModel.Rank)Array.IndexOf(RANKS, s.Substring(0, s.Length - 1)));
		card.IsFaceUp = !sName.EndsWith("#");
		return card;
	}

	public static string Name(CardModel card) { return RANKS[(int)card.CardRank] + "SCDH"[(int)card.CardSuit]; }

	/// <summary>A save of the game's own SaveModel: the piles ("2C# QH": 2C face down) and foundations
	/// as given, every other card in the stock.</summary>
	public static string WriteSave(string[] piles, string[] foundations, StackCardModel.Draw eDraw = StackCardModel.Draw.DRAW_1)
	{
		string sFolder = NewFolder();
		SaveModel model = new SaveModel { Deck = new DeckModel() };
		model.Stack.TypeDraw = model.RemindStack.TypeDraw = eDraw;
		model.Deck.Init();
		foreach (string sPile in piles)
		{
			PilesModel pile = new PilesModel();
			foreach (string s in sPile.Split(' ', StringSplitOptions.RemoveEmptyEntries)) pile.AddCard(Card(s));
			model.ListPileModel.Add(pile);
		}
		foreach (string sFoundation in foundations)
		{
			FoundationModel foundation = new FoundationModel();
			foreach (string s in sFoundation.Split(' ', StringSplitOptions.RemoveEmptyEntries)) foundation.AddCard(Card(s));
			model.ListFoundation.Add(foundation);
		}
		HashSet<string> used = new HashSet<string>(string.Join(" ", piles.Concat(foundations)).Replace("#", "").Split(' ', StringSplitOptions.RemoveEmptyEntries));
		foreach (CardModel card in model.Deck._listCard.Where(c => !used.Contains(Name(c))))
			model.Stack.AddCard(Card(Name(card)));
		using (FileStream file = File.Create(Path.Combine(sFolder, "SaveGame.abc")))
			new BinaryFormatter().Serialize(file, model);
		return sFolder;
	}

	/// <summary>A table with a move for each rule: QH onto KS, JC onto QH, AH to a foundation, 8D onto
	/// 9S, a black 2 onto 3H; 9S has nowhere to go.</summary>
	public static string[] PILES = { "KS", "2C# QH", "3C# JC", "AH", "4D# 9S", "3H", "5S# 8D" };
	public static string[] NO_FOUNDATIONS = { "", "", "", "" };
	public static string[] ALL_BUT_KH =
	{
		string.Join(" ", RANKS.Select(r => r + "S")), string.Join(" ", RANKS.Select(r => r + "C")),
		string.Join(" ", RANKS.Select(r => r + "D")), string.Join(" ", RANKS.Take(12).Select(r => r + "H"))
	};
}
