/*
 * Stores which coin pack this button stands for and shows that pack's amounts, bonus percent,
 * total and price as text, with a selector object that is shown or hidden to mark the current
 * choice.
 */
using UnityEngine;

public class CoinPackButton : MonoBehaviour {
    public tk2dTextMesh coinAmountText, percentText, totalCoinsText, priceText;
    public GameObject selector;
	
	private string _coinPackID;
    public string coinPackID {
        get {
            return this._coinPackID;
        }
        // The setter is private, so other classes can change the ID only through setCoinPackID.
        private set {
            this._coinPackID = value;
        }
    }

    public void setCoinPackID(string coinPackID)
    {
        this.coinPackID = coinPackID;
    }

    public void setIsSelected(bool isSelected)
    {
        if(isSelected)
        {
            selector.gameObject.SetActive(true);
        }
        else
        {
            selector.gameObject.SetActive(false);
        }
    }

    public void setDisplay(string coinAmountText, string percentText, string totalCoinsText, string priceText)
    {
        // These parameters share names with the text fields, so "this." picks out the field to
        // write to.
        this.coinAmountText.text = coinAmountText;
        this.percentText.text = percentText;
        this.totalCoinsText.text = totalCoinsText;
        this.priceText.text = priceText;
    }
}
