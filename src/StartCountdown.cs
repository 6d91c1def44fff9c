/// <summary>
/// Counts down from countMax once per second in one text element, then hides it and shows GO! in a
/// second element for one second; Start sets both elements' visibility before launching the
/// coroutine.
/// </summary>
[System.Serializable]
public class StartCountdown : UnityEngine.MonoBehaviour
{
	public UnityEngine.GUIText guiCountDown;

	public UnityEngine.GUIText guiGo;

	public int countMax;

	private int countDown;

	public StartCountdown()
	{
	}

	public virtual void Start()
	{
		guiCountDown.enabled = true;
		guiGo.enabled = false;
		StartCoroutine(GameStart());
	}

	public virtual void Update()
	{
	}

	public virtual System.Collections.IEnumerator GameStart()
	{
		countDown = countMax;
		// If countMax is zero or negative, the loop is skipped and GO! appears at once.
		while (countDown > 0)
		{
			guiCountDown.text = System.Convert.ToString(countDown);
			yield return new UnityEngine.WaitForSeconds(1);
			countDown--;
		}
		guiCountDown.enabled = false;
		guiGo.enabled = true;
		guiGo.text = "GO!";
		yield return new UnityEngine.WaitForSeconds(1);
		guiGo.enabled = false;
	}

	public virtual void Main()
	{
	}
}
