/*
 * Status bar for the main menu. It shows four point totals with thousands grouping, toggles the
 * help button, and switches between two fixed vertical positions.
 */
using UnityEngine;

public class MainMenuStatusBar : MonoBehaviour 
{
	public T3DynamicFont _dfontGP;
	public T3DynamicFont _dfontFP;
	public T3DynamicFont _dfontDP;
	public T3DynamicFont _dfontSP;
	public T3BaseButton _btnHelp;

	public MainMenuStatusBar()
	{
	}

	/// <summary>
	/// Sets the visible asset.
	/// </summary>
	public void SetVisibleAsset(bool bVisible)
	{
		// Hiding pushes the parent of the point labels to local z 10 instead of deactivating it.
		// Either call also resets that parent's x and y to 0.
		float z = 0.0f;
		if (!bVisible)
		{
			z = 10.0f;
		}
		_dfontGP.transform.parent.transform.localPosition = new Vector3(0.0f, 0.0f, z);
	}

	/// <summary>
	/// Sets the visible help.
	/// </summary>
	public void SetVisibleHelp(bool bVisible)
	{
		_btnHelp.gameObject.SetActive(bVisible);
	}

	/// <summary>
	/// Sets the asset.
	/// </summary>
	public void SetAsset(int iGP, int iFP, int iDP, int iSP)
	{
		// The "n0" format adds group separators and no decimals. For example, 1234567 becomes
		// "1,234,567" in a culture that uses commas.
		AMisc.SetTextDynamic(_dfontGP, iGP.ToString("n0"));
		AMisc.SetTextDynamic(_dfontFP, iFP.ToString("n0"));
		AMisc.SetTextDynamic(_dfontDP, iDP.ToString("n0"));
		AMisc.SetTextDynamic(_dfontSP, iSP.ToString("n0"));
	}

	/// <summary>
	/// Up and Down change only the local y (-295 and -350), keeping x and z.
	/// </summary>
	public void Up()
	{
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -295.0f, gameObject.transform.localPosition.z);
	}

	public void Down()
	{
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -350.0f, gameObject.transform.localPosition.z);
	}
}
