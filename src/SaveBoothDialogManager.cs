using UnityEngine;

/// <summary>
/// The save booth's lines: asking to pay, saved, not enough money, and declined. The localization
/// export (LocalizationVariablesBuilder) reads them; VolcanoSaveDisabler switches the booth off by
/// disabling this component.
/// </summary>
public class SaveBoothDialogManager : MonoBehaviour {

	public string PayingLine1;
	public string PayingLine2;
	public string SuccesfulLine1;
	public string SuccesfulLine2;
	public string FailedLine1;
	public string FailedLine2;
	public string RegretedLine1;
	public string RegretedLine2;
}
