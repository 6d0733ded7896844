/*
 * Opens a purchase dialog for one of four ammunition sets and sets its contents from the player's
 * diamond balance. Ids 1 to 4 cost 1, 2, 5 and 10 diamonds. If the balance covers the price, the
 * dialog names the item and its cost and shows the proceed button. Otherwise it reports too few
 * diamonds and shows the buy button. No diamonds are deducted here.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ItemPurchaseDialog : MonoBehaviour
{
    public Text itemText;
    public Text diamondCountText;
    public Button buyButton;
    public Button proceedButton;

    public virtual void ConfirmPurchase(int id)
    {
        // The dialog opens even for an id outside 1 to 4; then no case matches, and the texts and
        // buttons keep what they showed last.
        gameObject.SetActive(true);

        switch (id)
        {
            case 1:
                // A balance of exactly 1 passes. A balance of 0 gives 0 - 1 = -1 and shows the
                // shortage message.
                if ((StaticVariables.DiamonNo - 1) >= 0)
                {
                    itemText.text = "Pistol Bullet 1 Set";
                    diamondCountText.text = "X 1";
                    // Each matched case leaves exactly one of the two buttons active.
                    buyButton.gameObject.SetActive(false);
                    proceedButton.gameObject.SetActive(true);
                }
                else
                {
                    itemText.text = "Not Enough Diamonds";
                    diamondCountText.text = string.Empty;
                    proceedButton.gameObject.SetActive(false);
                    buyButton.gameObject.SetActive(true);
                }

                break;

            case 2:
                if ((StaticVariables.DiamonNo - 2) >= 0)
                {
                    itemText.text = "ShotGun Bullet 1 Set";
                    diamondCountText.text = "X 2";
                    buyButton.gameObject.SetActive(false);
                    proceedButton.gameObject.SetActive(true);
                }
                else
                {
                    itemText.text = "Not Enough Diamonds";
                    diamondCountText.text = string.Empty;
                    proceedButton.gameObject.SetActive(false);
                    buyButton.gameObject.SetActive(true);
                }

                break;

            case 3:
                // The rifle set costs 5, so a balance of 4 gives -1 and fails.
                if ((StaticVariables.DiamonNo - 5) >= 0)
                {
                    itemText.text = "Rifle Bullet 1 Set";
                    diamondCountText.text = "X 5";
                    buyButton.gameObject.SetActive(false);
                    proceedButton.gameObject.SetActive(true);
                }
                else
                {
                    itemText.text = "Not Enough Diamonds";
                    diamondCountText.text = string.Empty;
                    proceedButton.gameObject.SetActive(false);
                    buyButton.gameObject.SetActive(true);
                }

                break;

            case 4:
                if ((StaticVariables.DiamonNo - 10) >= 0)
                {
                    itemText.text = "MachineGun Bullet 1 Set";
                    diamondCountText.text = "X 10";
                    buyButton.gameObject.SetActive(false);
                    proceedButton.gameObject.SetActive(true);
                }
                else
                {
                    itemText.text = "Not Enough Diamonds";
                    diamondCountText.text = string.Empty;
                    proceedButton.gameObject.SetActive(false);
                    buyButton.gameObject.SetActive(true);
                }

                break;
        }
    }
}
