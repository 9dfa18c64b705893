/// <summary>
/// Dialog outcomes, from YES and NO through CLOSED, implicitly valued 0 to 5.
/// </summary>
public enum AndroidDialogResult {
		YES,
		NO,
        RATED,
        REMIND,
        DECLINED,
        CLOSED
	}
