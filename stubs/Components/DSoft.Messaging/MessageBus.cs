// Stand-in for the DSoft.Messaging component: an in-process publish/subscribe bus keyed by event id.
using System;
using System.Collections.Generic;
using Foundation;

namespace DSoft.Messaging
{
	/// <summary>An event on the bus; subclasses name their id.</summary>
	public abstract class MessageBusEvent
	{
		public abstract string EventId { get; }
		public object Sender { get; set; }
		public object[] Data { get; set; }
	}

	/// <summary>An event whose id is given at run time.</summary>
	public class CoreMessageBusEvent : MessageBusEvent
	{
		string eventId;
		public CoreMessageBusEvent() { }
		public CoreMessageBusEvent(string eventId) { this.eventId = eventId; }
		public override string EventId { get { return eventId; } }
		public void SetEventId(string id) { eventId = id; }
	}

	/// <summary>Calls EventAction for every posted event with EventId.</summary>
	public class MessageBusEventHandler
	{
		public MessageBusEventHandler() { }
		public MessageBusEventHandler(string eventId, Action<object, MessageBusEvent> action) { EventId = eventId; EventAction = action; }
		public string EventId { get; set; }
		public Action<object, MessageBusEvent> EventAction { get; set; }
	}

	/// <summary>
	/// Handlers always run on the main loop: Post from the main thread calls them at once, in registration
	/// order; Post from another thread queues them on Foundation.MainLoop. PostAsync always queues.
	/// </summary>
	public class MessageBus
	{
		static readonly MessageBus defaultBus = new MessageBus();
		public static MessageBus Default { get { return defaultBus; } }

		readonly List<MessageBusEventHandler> handlers = new List<MessageBusEventHandler>();

		public void Register(MessageBusEventHandler handler)
		{
			lock (handlers) if (handler != null && !handlers.Contains(handler)) handlers.Add(handler);
		}

		/// <summary>Registers an action for the id of event type T.</summary>
		public MessageBusEventHandler Register<T>(Action<object, MessageBusEvent> action) where T : MessageBusEvent, new()
		{
			var h = new MessageBusEventHandler(new T().EventId, action);
			Register(h);
			return h;
		}

		public void DeRegister(MessageBusEventHandler handler) { lock (handlers) handlers.Remove(handler); }

		public void DeRegister<T>() where T : MessageBusEvent, new()
		{
			string id = new T().EventId;
			lock (handlers) handlers.RemoveAll(h => h.EventId == id);
		}

		public void Post(MessageBusEvent evt) { Dispatch(evt, false); }
		public void PostAsync(MessageBusEvent evt) { Dispatch(evt, true); }

		public void Post(string eventId, object sender = null, object[] data = null)
		{
			Post(new CoreMessageBusEvent(eventId) { Sender = sender, Data = data });
		}

		void Dispatch(MessageBusEvent evt, bool queue)
		{
			if (evt == null) return;
			MessageBusEventHandler[] targets;
			lock (handlers) targets = handlers.FindAll(h => h.EventId == evt.EventId).ToArray();
			foreach (var h in targets)
			{
				if (h.EventAction == null) continue;
				Action run = () => h.EventAction(evt.Sender, evt);
				if (queue) MainLoop.Post(run); else MainLoop.Invoke(run);
			}
		}
	}
}
