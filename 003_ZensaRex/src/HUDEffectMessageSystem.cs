/*
 * Shows queued HUD messages, first in first out, in a fixed pool of slots. Awake builds the pool,
 * and TriggerMessage queues a message and shows it at once if a slot is free. Each MessageFinished
 * call from a slot lowers the busy count and pulls the next queued message. _numActiveMessages
 * must move in step with the slots' isPlaying flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDEffectMessageSystem : MonoBehaviour 
{
	public HUDEffectMessage _MessageTemplate;

	public int _NumberOfMessages = 3;

	private List<HUDEffectMessage> _messages;
    private List<MessageContent> _queuedMessages;

	private int _numActiveMessages;

	void Awake()
	{
		_messages = new List<HUDEffectMessage>();

		_MessageTemplate.gameObject.SetActive(true);

		// The template itself becomes slot 0 and is cloned under the same parent for the rest, so
		// the default of 3 gives three slots; labels hold placeholder text until first use.
		for (int i=0; i<_NumberOfMessages; ++i)
		{
			GameObject message = _MessageTemplate.gameObject;
			if (i>0)
			{
				message = GameObjectUtils.InstantiateAndAttach(_MessageTemplate.gameObject, _MessageTemplate.transform.parent.gameObject);
			}

			HUDEffectMessage hudMessage = message.GetComponent<HUDEffectMessage>();
			hudMessage._Label.text = "Message " + i.ToString();

			_messages.Add(hudMessage);
		}

		// New slots are laid out only when the parent carries a UIGrid.
		UIGrid grid = _MessageTemplate.transform.parent.gameObject.GetComponent<UIGrid>();
		if (grid != null)
		{
			grid.Reposition();
		}
	}

	void Start()
	{
        _queuedMessages = new List<MessageContent>();

		_numActiveMessages = 0;
	}

    public void TriggerMessage(string zMessage, Trinket zTrinket)
	{
        _queuedMessages.Add(new MessageContent{Message = zMessage, Talisman = zTrinket});

		if (_numActiveMessages < _NumberOfMessages)
		{
			ShowNextMessage();
		}
	}

	private void ShowNextMessage()
	{	
		if (_queuedMessages.Count > 0)
		{
			// Uses the first idle slot; if none is idle, the message stays at the head of the
			// queue until a slot finishes.
			foreach(HUDEffectMessage message in _messages)
			{
				if (!message.isPlaying)
				{
					message.TriggerMessage(_queuedMessages[0].Message);
                    Trinket talisman = _queuedMessages[0].Talisman;

                    if (talisman != null)
                    {
                        talisman.SetUpTexture(message._Icon);
                    }
                    else if (message._Icon != null)
                    {
                        // a slot reused after a talisman message shows no stale icon
                        message._Icon.mainTexture = null;
                    }

					_queuedMessages.RemoveAt(0);

					_numActiveMessages++;

					return;
				}
			}
		}
	}

	public void MessageFinished()
	{
		_numActiveMessages--;

		ShowNextMessage();
	}

    private class MessageContent
    {
        public string Message;

        public Trinket Talisman;
    }
}
