/*
 * Runs a discrete-event simulation of play: an EventSchedule seeded with a DoTutorial event at
 * time 0 is executed one event at a time, either stepped directly or driven by Update against a
 * scaled simulation clock. Reset puts the save game, player stats, warrior collection and map into
 * simulation mode and makes a fresh state the warriors' time provider; ExitSimulationMode undoes
 * this. Events held in _consumedEvents feed the boss fight, ladder fight and per-warrior upgrade
 * traces, which cache their data points when first asked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using ZensaRex.Graph;
using ZensaRex.Simulation;

namespace ZensaRex.Simulation
{
	public class SimulationState : CollectibleWarrior.TimeProvider, ISimulationTrace
	{
		/// <summary>
		/// Created lazily by Instance and replaced by Reset, which discards all earlier events.
		/// </summary>
		private static SimulationState _instance;		
		private float _lastEventTime;
		public List<DiscreteEvent> _consumedEvents;
		private DiscreteEvent _lastEvent;
		/// <summary>
		/// The clock Update advances; pending events earlier than it are run. _lastEventTime
		/// instead holds the time of the last event actually executed, in seconds after StartTime.
		/// </summary>
		private float _simulationTime;
		private List<StopPlaying> _stopPlayingEvents;
		private List<IStatTrace> _traces;

		public SimulationState()
		{
			Schedule = new EventSchedule(new DoTutorial(0));
            _consumedEvents = new List<DiscreteEvent>();
			StartTime = DateTime.UtcNow;
		}

        public static SimulationState Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SimulationState();
                }
                return _instance;
            }
        }

		public DateTime StartTime { get; private set;}
		/// <summary>
		/// For example, a last event at time 90 gives StartTime plus 90 seconds.
		/// </summary>
		public DateTime LastEventTime
		{
			get
			{
				return StartTime.AddSeconds(_lastEventTime);
			}
		}
		
		/// <summary>
		/// Switches each save system into simulation mode before the fresh state becomes the
		/// warriors' time provider; ExitSimulationMode reverses these steps.
		/// </summary>
		public static void Reset()
		{
			SaveGame.SimulationMode = true;
			PlayerStats.EnterSimulationMode();
			WarriorCollectionSaveGame.EnterSimulationMode();
			MapSaveGame.EnterSimulationMode();
			
			_instance = new SimulationState();
			CollectibleWarrior.sTimeProvider = _instance;
		}
		
		public static void ExitSimulationMode()
		{
			PlayerStats.ExitSimulationMode();
			WarriorCollectionSaveGame.ExitSimulationMode();
			MapSaveGame.ExitSimulationMode();

			CollectibleWarrior.sTimeProvider = null;
			SaveGame.SimulationMode = false;
		}

        public IEnumerable<CompleteFight> CompletedFights { get { return GetEvents<CompleteFight>(); } }
        public IEnumerable<ChooseUpgrade> ChosenUpgrades { get { return GetEvents<ChooseUpgrade>(); } }

        /// <summary>
        /// Lazily filters _consumedEvents by type, so each enumeration reflects the list at that
        /// moment.
        /// </summary>
        private IEnumerable<T> GetEvents<T>() where T : DiscreteEvent
        {
            return _consumedEvents.Where(e => (e) is T).Select(e => (T)e);
        }

		public EventSchedule Schedule {get; private set;}
		public bool Running {get;set;}
		public string LastEventDescription {get;set;}
		
	    void OnWarriorsGUI()
	    {		
	        GUILayout.Space(10);	
	        GUILayout.Label("[Warriors]");

            foreach (CollectibleWarrior warrior in WarriorCollectionSaveGame.Instance.GetWarriors())
            {
	            GUILayout.Label(warrior.ToString());
            }
	    }

        /// <summary>
        /// Shows two decimals when the range spans less than 2, else whole hours; for example 5400
        /// gives "01.50hrs" and 7200 gives "02hrs".
        /// </summary>
        public static string HoursString(float seconds, Vector2 secondsRange)
        {		
	        float hours = seconds / (60.0f * 60.0f);
            if (secondsRange.y - secondsRange.x < 2f)
            {
                return string.Format("{0:00.00}hrs", hours);
            }
            else
            {
                return string.Format("{0:00}hrs", hours);
            }
        }

		/// <summary>
		/// For example, 3725 seconds gives "01hrs 02mins 05sec"; hours past 99 print all their
		/// digits.
		/// </summary>
		public static string TimeString(int seconds)
		{
			int hours = (int)(seconds / (60 * 60));
			int minutes = (int)(seconds % (60*60) / 60);
			int secs = (int)(seconds % 60);			
	        return string.Format("{0:00}hrs {1:00}mins {2:00}sec", hours, minutes, secs);
		}

        /// <summary>
        /// Same split as TimeString; 3725 gives "01:02:05".
        /// </summary>
        public static string ShortTimeString(int seconds)
        {
            int hours = (int)(seconds / (60 * 60));
            int minutes = (int)(seconds % (60 * 60) / 60);
            int secs = (int)(seconds % 60);
            return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, secs);
        }

	    /// <summary>
	    /// Executes the schedule's next event and records its time; Update passes false so its own
	    /// scaled clock is not pulled back to the event time.
	    /// </summary>
	    public bool NextEvent(bool setSimulationTimeToEventTime = true)
	    {
	        bool result = Schedule.Execute(out _lastEvent);
	        if (result)
	        {
				if (setSimulationTimeToEventTime)
				{	            	
	            	_simulationTime = _lastEvent.time;
				}
				
				_lastEventTime = _lastEvent.time;
	        }
			
	        return result;
	    }
	
	    /// <summary>
	    /// A PeekTime of Int32.MinValue is read as an empty schedule.
	    /// </summary>
	    public bool IsFinished
	    {
	        get
	        {
	            return Schedule.PeekTime == Int32.MinValue;	
	        }
	    }
		
        /// <summary>
        /// While running, advances the clock by delta times TimeScale, so 0.5 seconds at scale 60
        /// adds 30, then runs every event due before it; a negative TimeScale jumps the clock to
        /// Int32.MaxValue, running every remaining event timed below it at once.
        /// </summary>
        public void Update(float delta)
        {
            if (Running && !IsFinished)
            {
            	if (SimulationConfig.Instance.TimeScale < 0.0f)
            	{
					_simulationTime = Int32.MaxValue;	            		
            	}
            	else
            	{
					_simulationTime += delta * SimulationConfig.Instance.TimeScale;	            		
            	}
				
                // An empty schedule peeks at Int32.MinValue, which is below any clock, so the
                // false return from NextEvent is what ends the loop.
                while (Schedule.PeekTime < _simulationTime)
                {
                    if (!NextEvent(false))
                    {
                        break;	
                    }
                }
            }
        }
		
		/// <summary>
		/// Whole seconds from start to the last executed event, truncated toward zero.
		/// </summary>
		public int TimeLength
		{
			get
			{
                return (int)(LastEventTime - StartTime).TotalSeconds;
			}
		}
		
		/// <summary>
		/// The StopPlaying list is cached on first call, so later events are not seen. A stop at
		/// 100 with break length 50 makes times 100 to 149 not playing.
		/// </summary>
		public bool IsActivelyPlayingAtTime(int time)
		{
			if (_stopPlayingEvents == null)
			{
				_stopPlayingEvents = _consumedEvents.Where(c => c.GetType() == typeof(StopPlaying)).Select(ev => ev as StopPlaying).ToList();	
			}
			
			foreach (StopPlaying stopPlaying in _stopPlayingEvents)
			{
				if (stopPlaying.time <= time && stopPlaying.time + stopPlaying._BreakLength > time)
				{
					return false;	
				}
			}
			return true;
		}

        /// <summary>
        /// Built once; warrior traces cover only warriors present at the first call.
        /// </summary>
        public IEnumerable<IStatTrace> GetStatTraces()
        {
			if (_traces == null)
			{
	            _traces = new List<IStatTrace>();
	
	            _traces.Add(new BossFightSimulationTrace(this));
	            _traces.Add(new LadderFightSimulationTrace(this));

	            foreach (CollectibleWarrior warrior in WarriorCollectionSaveGame.Instance.GetWarriors())
	            {
	                _traces.Add(new WarriorUpgradeSimulationTrace(this, warrior.Stats));
	            }
			}
			return _traces;
        }
	}

    /// <summary>
    /// Plots each won boss fight at its time with value boss index plus one, so the first boss
    /// gives 1; the list is cached on first request.
    /// </summary>
    public class BossFightSimulationTrace : IStatTrace
    {
        SimulationState _state;
        public BossFightSimulationTrace(SimulationState simulation)
        {
            _state = simulation;           
        }

        private static readonly DataPoint START = new DataPoint(0, 0f);
        public string Name { get { return "Boss Fights"; } }
        public string Units { get { return "Num Completed"; } }

        public float MinY { get { return 0f; } }
        public float MaxY { get { return 5; } }
        public DataPoint StartValue { get { return START; } }
        public Color PreferredColor { get { return Color.red; } }

        public bool ShowValuesOnGraph { get { return true; } }
        public bool DrawStepped { get { return true; } }

        private List<DataPoint> _valueChanges;
        public IEnumerable<DataPoint> GetValueChanges()
        {
            if (_valueChanges == null)
            {
                _valueChanges = _state.CompletedFights.Where(cf => cf._won && cf.Fight.GetType() == typeof(BossFight)).Select(bf => new DataPoint(bf.time, (bf.Fight as BossFight).BossFightIndex + 1)).ToList();
            }
            return _valueChanges;
        }


        public IEnumerable<DataEvent> GetEvents()
        {
            return new List<DataEvent>();
        }
    }

    /// <summary>
    /// Same as the boss trace for fights of exactly type LadderFight, using ladder index plus one.
    /// </summary>
    public class LadderFightSimulationTrace : IStatTrace
    {
        SimulationState _state;
        public LadderFightSimulationTrace(SimulationState simulation)
        {
            _state = simulation;
        }

        private static readonly DataPoint START = new DataPoint(0, 0f);
        public string Name { get { return "Ladder Fights"; } }
        public string Units { get { return "Num Completed"; } }

        public float MinY { get { return 0f; } }
        public float MaxY { get { return 0f; } }
        public DataPoint StartValue { get { return START; } }
        public Color PreferredColor { get { return Color.yellow; } }

        public bool ShowValuesOnGraph { get { return true; } }
        public bool DrawStepped { get { return true; } }

        private List<DataPoint> _valueChanges;
        public IEnumerable<DataPoint> GetValueChanges()
        {
            if (_valueChanges == null)
            {
                _valueChanges = _state.CompletedFights.Where(cf => cf._won && cf.Fight.GetType() == typeof(LadderFight)).Select(lf => new DataPoint(lf.time, (lf.Fight as LadderFight).LadderFightIndex + 1)).ToList();
            }

            return _valueChanges;
        }


        public IEnumerable<DataEvent> GetEvents()
        {
            return new List<DataEvent>();
        }
    }

    /// <summary>
    /// Plots the fight strength reached by each chosen upgrade whose warrior's Stats equals the
    /// stats object given at construction.
    /// </summary>
    public class WarriorUpgradeSimulationTrace : IStatTrace
    {
        CollectibleWarriorStats _warrior;
        SimulationState _state;
        public WarriorUpgradeSimulationTrace(SimulationState simulation, CollectibleWarriorStats warrior)
        {
            _state = simulation;
            _warrior = warrior;
        }

        public string Name { get { return _warrior._Visuals._Name; } }
        public string Units { get { return "Upgrade Level"; } }

        public float MinY { get { return 0f; } }
        public float MaxY { get { return 30.0f; } }

        private List<DataPoint> _valueChanges;
        /// <summary>
        /// Starts at the first upgrade's time with value 0, or at time 0 when this warrior has no
        /// chosen upgrades.
        /// </summary>
        public DataPoint StartValue { get { return new DataPoint(this.GetValueChanges().Select(change => change.Time).FirstOrDefault(), 0f); } }
        public Color PreferredColor { get { return Color.cyan; } }

        public bool ShowValuesOnGraph { get { return false; } }
        public bool DrawStepped { get { return false; } }

        public IEnumerable<DataPoint> GetValueChanges()
        {
            if (_valueChanges == null)
            {
                _valueChanges = _state.ChosenUpgrades.Where(upgrade => upgrade._ChosenUpgrade.warrior.Stats == _warrior).Select(upgrade => new DataPoint(upgrade.time,upgrade._ChosenUpgrade._FightStrengthAchieved)).ToList();
            }

            return _valueChanges;
        }


        /// <summary>
        /// None of the three traces report separate events; each call returns a new empty list.
        /// </summary>
        public IEnumerable<DataEvent> GetEvents()
        {
            return new List<DataEvent>();
        }
    }
}
