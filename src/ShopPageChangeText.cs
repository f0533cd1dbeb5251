using UnityEngine;

/// <summary>
/// Writes the coin packs of the gameplay shop into its text meshes, one entry per pack.
/// </summary>
public class ShopPageChangeText : MonoBehaviour
{
    /// <summary>
    /// Coins each pack gives, packs 1 to 5.
    /// </summary>
    [SerializeField]
    private TextMesh[] _CoinsText;
    /// <summary>
    /// Price of each pack, packs 1 to 5.
    /// </summary>
    [SerializeField]
    private TextMesh[] _PriceText;

    public void OnStartChangeTextForShop()
    {
        int[] _coins = { GlobalVariables.iBuy1Cost, GlobalVariables.iBuy2Cost, GlobalVariables.iBuy3Cost, GlobalVariables.iBuy4Cost, GlobalVariables.iBuy5Cost };
        string[] _prices = { GlobalVariables._sBuy1String, GlobalVariables._sBuy2String, GlobalVariables._sBuy3String, GlobalVariables._sBuy4String, GlobalVariables._sBuy5String };
        for (int i = 0; i < _coins.Length; i++)
        {
            _CoinsText[i].text = "" + _coins[i];
            _PriceText[i].text = _prices[i];
        }
    }
}
