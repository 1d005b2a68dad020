using UnityEngine;

#if UNITY_EDITOR
#endif

public class TacticsData : ScriptableObject
{
	[System.Serializable]
	public class TacticData
	{
        public TranslatableString _Name = null;
        public TranslatableString _Description = null;

        [Resource("Art/UI/Resources/SpecialIcons", "SpecialIcons", typeof(Texture2D))]
        public string _UITexture = "AirBoost";

        public EnemySpecialSetting _EnemySpecialSetting = null;
        
        [TacticType]
        public TacticType _TacticType = null;

        private Texture2D _texture2D;

	    public string Name
	    {
	        get { return _Name.Translate(); }
	    }

		public string NameDuringBattle
		{
			get
			{
				if (_TacticType.GetEnum() == Tactic.Random)
				{
					LocalRandom mechanic = Mechanic.GetMechanic("LocalRandom") as LocalRandom;
					if (mechanic != null)
					{
						return mechanic.GetTacticName();
					}
				}

				return (Name);
			}
		}

		public void ClearTexture()
		{
			_texture2D = null;
		}
		public void SetUpTexture(UITexture texture, bool makePixelPerfect = false)
		{
			if (_TacticType.GetEnum() == Tactic.Random && FightInfo.LoadTacticIndex != -1)
			{
				LocalRandom mechanic = Mechanic.GetMechanic("LocalRandom") as LocalRandom;
				if (mechanic != null)
				{
					mechanic.SetupTexture(texture, makePixelPerfect);
					return;
				}
			}

            if ( !texture )
            {
                Debug.LogError("Trying to set up texture for Special, but the UITexture is Null or missing!");
                return;
            }

			if (_texture2D == null)
			{
                if( string.IsNullOrEmpty(_UITexture) )
                {
                    _UITexture = TacticsData.Instance.name;
                }

				_texture2D = Resources.Load(_UITexture, typeof(Texture2D)) as Texture2D;
			}

			texture.mainTexture = _texture2D;
			if (makePixelPerfect)
			{
				texture.MakePixelPerfect();
			}
		}
	}

	private static TacticsData _instance;
	public static TacticsData Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Resources.Load("TacticsData", typeof(TacticsData)) as TacticsData;
			}
			return _instance;
		}
	}
	
	[EnumArray(typeof(Tactic), true)] 
	public TacticData[] _TacticData = null;

	private void OnDestroy()
	{
		_instance = null;
	}

	public void ClearTextures()
	{
		for (int r = 0; r < _TacticData.Length; r++)
		{
			_TacticData[r].ClearTexture();
		}
	}

	public TacticData GetTacticData(Tactic tactic)
	{
		return( _TacticData[(int)tactic] );
	}
}
