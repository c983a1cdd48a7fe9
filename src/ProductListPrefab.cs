/*
 * 스크롤에 등록될 Product(줄) Prefab. 
 */

using UnityEngine;

/// <summary>
/// One row of a shop product list. The first Initialize shows a price with a currency-type sprite,
/// and the second shows a bonus amount and a preformatted price string.
/// </summary>
public class ProductListPrefab : MonoBehaviour {
    public UILocalize productName;
    public UISprite icon;
    public UILabel amount;
    public UILabel bonus;
    public UISprite buyType;
    public UILabel buyPrice;

    /// <summary>
    /// The title is localized from the objName key, and the icon sprite is Ui_ plus icon, resized
    /// to its pixel size.
    /// </summary>
    public void Initialize(string productName, string icon, int amount, byte buyType, int buyPrice, string objName)
    {
        this.productName.key = objName;
        this.icon.spriteName = "Ui_" + icon;
        this.icon.MakePixelPerfect();
        this.amount.text = amount.ToString();

        // 몇몇 UI는 BuyType 표시 X
        if (this.buyType != null)
        {
            // The sprite name is the numeric type after buyType_, so 2 gives buyType_2; rows
            // without this sprite skip it.
            this.buyType.spriteName = "buyType_" + buyType.ToString();
        }

        this.buyPrice.text = buyPrice.ToString();
    }

    public void Initialize(string productName, string icon, int amount, int bonus, string currencyCode, string price, string objName)
    {
        this.productName.key = objName;
        this.icon.spriteName = "Ui_" + icon;
        this.icon.MakePixelPerfect();
        this.amount.text = amount.ToString();
        // A zero bonus leaves the bonus label blank rather than showing 0.
        if (bonus == 0)
        {
            this.bonus.text = string.Empty;
        }
        else
        {
            this.bonus.text = bonus.ToString();
        }

        this.buyPrice.text = price;
    }
}
