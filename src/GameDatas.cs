/*
 * Holds the question pool and the list of question indices still to be asked, and wraps Unity
 * PlayerPrefs so progress, diamonds, settings and the current puzzle state persist between
 * sessions. LoadQuestion fills the pool. LoadAvailableQuestion then walks the pool and keeps each
 * index whose stored status is 0, and RemoveQuestion drops an index once it is used. Each getter
 * and setter reads or writes one PlayerPrefs key, and saveDatas flushes pending writes to storage.
 */
using UnityEngine;

/// <summary>
/// This class has all Datas to save in the device if you want.
/// </summary>
public class GameDatas : MonoBehaviour
{
	//------------------------
	//   PUBLIC VARIABLES
	//------------------------
	public string[] POOL_Questions;
	/// <summary>
	/// Indices into POOL_Questions that are still to be asked. LoadAvailableQuestion fills it and
	/// RemoveQuestion shrinks it.
	/// </summary>
	public System.Collections.Generic.List<int> available_Question;



	//------------------------
	//   PUBLIC METHODS
	//------------------------
	public void LoadQuestion()
	{
		// The array must already hold at least 21 slots, or these writes throw. Each entry packs
		// four semicolon-separated fields into one string, and the last field is the full name.
		POOL_Questions[ 0] = "Aguero; ; ;Sergio Leonel 'Kun' Agüero del Castillo";
		POOL_Questions[ 1] = "Baggio; ; ;Roberto Baggio";
		POOL_Questions[ 2] = "Bale; ; ;Gareth Bale";
		POOL_Questions[ 3] = "Cavani; ; ;Edinson Cavani";
		POOL_Questions[ 4] = "Falcao; ; ;Radamel Falcao García";
		POOL_Questions[ 5] = "Gerrard; ; ;Steven Gerrard";
		POOL_Questions[ 6] = "Gullit; ; ;Ruud Gullit";
		POOL_Questions[ 7] = "Henry; ; ;Thierry Henry";
		POOL_Questions[ 8] = "Ibra;himovic; ;Zlatan Ibrahimović";
		POOL_Questions[ 9] = "Maradona; ; ;Diego Maradona";
		POOL_Questions[10] = "Messi; ; ;Lionel Messi";
		POOL_Questions[11] = "Neymar; ; ;Neymar da Silva Santos Júnior";
		POOL_Questions[12] = "Ozil; ; ;Mesut Özil";
		POOL_Questions[13] = "Platini; ; ;Michel Platini";
		POOL_Questions[14] = "Reus; ; ;Marco Reus";
		POOL_Questions[15] = "Ronal;dinho; ;Ronaldo de Assis Moreira";
		POOL_Questions[16] = "Ronaldo; ; ;Cristiano Ronaldo";
		POOL_Questions[17] = "Suarez; ; ;Luis Alberto Suárez";
		POOL_Questions[18] = "Totti; ; ;Francesco Totti";
		POOL_Questions[19] = "Valder;rama; ;Carlos Valderrama";
		POOL_Questions[20] = "Zidane; ; ;Zinédine Zidane";
	}

	public void LoadAvailableQuestion()
	{
		// Check questions to use
		for (int x = 0; x < POOL_Questions.Length; x ++)
		{
			// A question that was never marked has no stored key, so GetInt returns 0 and it
			// counts as available. Example: statuses 0, 1, 0 give indices 0 and 2. The list is not
			// cleared first, so results are appended to whatever it already holds.
			if (getQuestionStatus(x) == 0)
			{
				available_Question.Add(x);
			}
		}
	}

	public void RemoveQuestion(int questionId)
	{
		// Removes only the first matching entry. An id that is not in the list leaves the list
		// unchanged.
		for (int x = 0; x < available_Question.Count; x++)
		{
			if (available_Question[x] == questionId)
			{
				available_Question.RemoveAt(x);
				break;
			}
		}
	}

	public void setFirst(int value)						{ PlayerPrefs.SetInt("First", value); }
	public int  getFirst() 								{ return PlayerPrefs.GetInt("First"); }

	public void setDiamonds(int value)					{ PlayerPrefs.SetInt("Diamonds", value); }
	public int  getDiamonds() 							{ return PlayerPrefs.GetInt("Diamonds"); }

	public void setPlay(int value)						{ PlayerPrefs.SetInt("Play", value); }
	public int  getPlay() 								{ return PlayerPrefs.GetInt("Play"); }

	public void setSound(int value)						{ PlayerPrefs.SetInt("Sound", value); }
	public int  getSound() 								{ return PlayerPrefs.GetInt("Sound"); }

	/// <summary>
	/// Per-question keys are built by appending the id, so id 7 gives "QuestionStatus7". The
	/// CurrentHint, BoxValue and ButtonValue keys follow the same scheme.
	/// </summary>
	public void setQuestionStatus(int id, int value)	{ string txtKey = "QuestionStatus" + id; PlayerPrefs.SetInt(txtKey, value); }
	public int  getQuestionStatus(int id) 				{ string txtKey = "QuestionStatus" + id; return PlayerPrefs.GetInt(txtKey); }

	public void setCurrentQuestion(int value)			{ PlayerPrefs.SetInt("CurrentQuestion", value); }
	public int  getCurrentQuestion() 					{ return PlayerPrefs.GetInt("CurrentQuestion"); }

	public void setCurrentDiamondUse(int value)			{ PlayerPrefs.SetInt("CurrentDiamondUse", value); }
	public int  getCurrentDiamondUse() 					{ return PlayerPrefs.GetInt("CurrentDiamondUse"); }

	public void setCurrentHint(int boxId, int value)	{ string txtKey = "CurrentHint" + boxId; PlayerPrefs.SetInt(txtKey, value); }
	public int getCurrentHint (int boxId) 				{ string txtKey = "CurrentHint" + boxId; return PlayerPrefs.GetInt(txtKey); }

	public void setBoxsValue(int boxId, string str)		{ string txtKey = "BoxValue" + boxId; PlayerPrefs.SetString(txtKey, str); }
	public string  getBoxsValue(int boxId) 				{ string txtKey = "BoxValue" + boxId; return PlayerPrefs.GetString(txtKey); }

	public void setButtonsValue(int buttonId, string str)	{ string txtKey = "ButtonValue" + buttonId; PlayerPrefs.SetString(txtKey, str); }
	public string  getButtonsValue(int buttonId) 		{ string txtKey = "ButtonValue" + buttonId; return PlayerPrefs.GetString(txtKey); }

	/// <summary>
	/// The setters above only change the in-memory store, and this call writes that store to disk.
	/// </summary>
	public void saveDatas()								{ PlayerPrefs.Save(); }
}
