/*
 * Holds per-pet growth data that is saved inside the user record. Level-derived stats are computed
 * from lv on each read. Exp, hunger and output countdown are stored minus CSecretKey.secretkey and
 * read plus it. A write to any of these three goes through CSecretKey.Chanage, which picks a new
 * key and re-stores every masked user value, this pet array included.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// 角色的培养数据
/// </summary>
/// 
[Serializable]
public class CCultivateData
{
    [Serializable]
    public class CCPet
    {
        public int lv;
        float _exp;

        /// <summary>
        /// The setter re-keys all masked values unless a re-key is already running, which isChange
        /// marks, so Chanage writing here does not recurse.
        /// </summary>
        public float exp
        {
            get { return _exp + CSecretKey.secretkey; }
            set
            {
                _exp = value - CSecretKey.secretkey;
                if (!CSecretKey.isChange)
                {
                    CSecretKey.Chanage(0);
                }
            }
        }
        /// <summary>
        /// Exp needed grows linearly with level: level 3 needs 3*200+400 = 1000.
        /// </summary>
        public int expMax
        {
            get { return lv * 200 + 400; }

        }

        float _hunger;

        public float hunger
        {
            get { return _hunger + CSecretKey.secretkey; }
            set
            {
                _hunger = value - CSecretKey.secretkey;
                if (!CSecretKey.isChange)
                {
                    CSecretKey.Chanage(0);
                }
            }
        }

        float _outputCountDown;

        public float outputCountDown
        {
            get { return _outputCountDown + CSecretKey.secretkey; }
            set
            {
                _outputCountDown = value - CSecretKey.secretkey;
                if (!CSecretKey.isChange)
                {
                    CSecretKey.Chanage(0);
                }
            }
        }

        public int outputDiamond
        {
            get { return 1 + lv; }

        }

        public float hungerFalloffRate;

        /// <summary>
        /// Level 5 gives 0.05.
        /// </summary>
        public float scoreScale
        { get { return lv * 0.01f; } }

        public float addDuration
        {
            get { return 0.1f * lv; }
        }

        public float[] expGrowthRate;

        /// <summary>
        /// 获得当前饱食度下的经验成长率
        /// </summary>
        public float expGrowthCurrent
        {
            // The thresholds are strict: hunger 100 uses rate 0, 60 uses rate 1, 31 uses rate 2,
            // and 30 or less gives no growth. Needs expGrowthRate to hold at least three entries.
            get
            {
                if (hunger > 99)
                {
                    return expGrowthRate[0];
                }
                else if (hunger > 49)
                {
                    return expGrowthRate[1];
                }
                else if (hunger > 30)
                {
                    return expGrowthRate[2];
                }
                return 0;
            }
        }

    }

    public CCPet[] pets;
}
