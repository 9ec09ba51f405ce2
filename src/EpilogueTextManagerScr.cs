using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The epilogue paper and its typed text, driven by EpilogueManagerScr. MakePaperAppearM slides the
/// paper in (PaperAtPos when it arrives); StartMeM types the first entry; NextPictureMakerM moves
/// to the next entry or item and types it. TextBuilder[CurrentItem] is the item on the paper (its
/// Titler goes on TitleText) and .Liners[CurrentTexter] the entry being typed, line by line, on
/// BodyText, one letter every LettersTime seconds.
/// </summary>
public class EpilogueTextManagerScr : MonoBehaviour {

	public enum Staters {Hidden, PaperAppearing, PaperAtPos, Writting, DoneWritting}
	public Staters CurrState;

	public List<EpilogueTextBuilderScr> TextBuilder = new List<EpilogueTextBuilderScr>();
	public int CurrentItem, CurrentTexter;

	public TextMesh TitleText, BodyText;
	public float LettersTime;
	public Vector3 HiddenPos, PaperPos;
	public float PaperTime;
	private float StartTimeHolder, MaxTimeHolder;
	private int LineCounter, LetterCounter;
	private string WrittenLines;

	void Start(){
		TitleText.text = string.Empty; BodyText.text = string.Empty;
		transform.localPosition = HiddenPos;
		CurrState = Staters.Hidden;
	}

	void Update(){
		switch(CurrState){
			case Staters.Hidden: break;
			case Staters.PaperAppearing: PaperAppearingM(); break;
			case Staters.PaperAtPos: break;
			case Staters.Writting: WrittingM(); break;
			case Staters.DoneWritting: break;
		}
	}

	public void MakePaperAppearM(){
		StartTimeHolder = Time.time; MaxTimeHolder = StartTimeHolder + PaperTime;
		CurrState = Staters.PaperAppearing;
	}

	public void StartMeM(){
		CurrentItem = 0; CurrentTexter = 0;
		StartWrittingM();
	}

	/// <summary>
	/// Returns false while the current item still has entries (the next one is typed); returns
	/// true when the item is finished, typing the next item's first entry. After the last item
	/// nothing more is typed, the indices stay on the last entry and CreditsMode is set.
	/// </summary>
	public bool NextPictureMakerM(ref bool CreditsMode){
		bool ItemDone = false;
		if(CurrentTexter < TextBuilder[CurrentItem].Liners.Count - 1){CurrentTexter++; StartWrittingM();}
		else {
			TextBuilder[CurrentItem].DoneWritting = true; ItemDone = true;
			if(CurrentItem < TextBuilder.Count - 1){CurrentItem++; CurrentTexter = 0; StartWrittingM();}
			else {CreditsMode = true;}
		}
		return ItemDone;
	}

	void StartWrittingM(){
		TitleText.text = TextBuilder[CurrentItem].Titler;
		BodyText.text = string.Empty; WrittenLines = string.Empty;
		LineCounter = 0; LetterCounter = 0; MaxTimeHolder = Time.time + LettersTime;
		CurrState = Staters.Writting;
	}

	void WrittingM(){
		EpilogueTextBuilderInsideScr Texter = TextBuilder[CurrentItem].Liners[CurrentTexter];
		if(LineCounter >= Texter.Liners.Count){CurrState = Staters.DoneWritting;}
		else if(Time.time > MaxTimeHolder){
			MaxTimeHolder = Time.time + LettersTime;
			string Line = Texter.Liners[LineCounter];
			if(LetterCounter < Line.Length){LetterCounter++;}
			BodyText.text = WrittenLines + Line.Substring(0, LetterCounter);
			// A full line is marked done and the next one starts below it.
			if(LetterCounter >= Line.Length){
				if(LineCounter < Texter.Doners.Count){Texter.Doners[LineCounter] = true;}
				WrittenLines += Line + "\n"; LineCounter++; LetterCounter = 0;
			}
		}
	}

	void PaperAppearingM(){
		transform.localPosition = Vector3.Lerp(HiddenPos, PaperPos, Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Time.time));
		if(Time.time > MaxTimeHolder){transform.localPosition = PaperPos; CurrState = Staters.PaperAtPos;}
	}
}
