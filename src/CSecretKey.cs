/*
 * Holds the global offset applied to masked user and pet values. Chanage picks a new nonzero key
 * in [-50, 49] and re-stores every masked value so its readable number stays the same. It sets
 * isChange while running so the property setters it calls do not start another re-key.
 */
using UnityEngine;

public static class CSecretKey
{
    public static bool isChange = false;

    public static int secretkey = 0;

    public static void Chanage(int number = 0)
    {
        if (number == 0)
        {
            number = Random.Range(-50, 50);
            if (number == 0)
            {
                number = -1;
            }

        }
        isChange = true;
        // Stored values must shift by old key minus new key: with key 0, gold stored 100 and new
        // key 7, the offset is -7, so 93 is stored and 93+7 reads as 100.
        int offset = secretkey - number;
        CUserData data = CGameData.instance.userData;
        secretkey = number;
        data.secretkey = number;
        data.coin_Gold += offset;
        data.coin_Diamond += offset;
        data.fuel += offset;
        data.coin_LuckyDraw += offset;
        // Five item slots and thirteen profile slots are shifted here; these counts are fixed.
        for (int i = 0, count = 5; i < count; i++)
        {
            data.AddItemCount(i, offset);
        }
        for (int i = 0; i < 13; i++)
        {
            data.AddProfile(i, offset);
        }
        for (int i = 0; i < data.cultivateData.pets.Length; i++)
        {

            data.cultivateData.pets[i].exp += offset;
            data.cultivateData.pets[i].hunger += offset;
            data.cultivateData.pets[i].outputCountDown += offset;

        }
        CGameManage.instance.distance += offset;
        CGameManage.instance.crashClowns += offset;
        CGameManage.instance.crashFireRing += offset;
        CGameManage.instance.goldNum += offset;
        isChange = false;
    }
}
