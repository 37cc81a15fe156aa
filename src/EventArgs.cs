using System;

namespace Infragistics.WebUI.WebDataInput
{
	/// <summary>
	/// Event data of ValueChange: the new and the old value. A handler that sets Cancel has the
	/// old value written back.
	/// </summary>
	public class ValueChangeEventArgs : EventArgs
	{
		private object newValue;
		private object oldValue;
		private bool cancel = false;

		public ValueChangeEventArgs(object newValue, object oldValue)
		{
			this.newValue = newValue;
			this.oldValue = oldValue;
		}

		/// <summary>
		/// The value that was posted.
		/// </summary>
		public object NewValue
		{
			get { return newValue; }
		}

		/// <summary>
		/// The value before the post.
		/// </summary>
		public object OldValue
		{
			get { return oldValue; }
		}

		/// <summary>
		/// Set to true to keep the old value.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
	}

	/// <summary>
	/// Event data of the InvalidValue event of WebNumericEdit: the text the user entered, why it
	/// was rejected and the value the control holds.
	/// </summary>
	public class InvalidNumberEventArgs : EventArgs
	{
		private string text;
		private InvalidValueType type;
		private double value;

		public InvalidNumberEventArgs(string text, InvalidValueType type, double value)
		{
			this.text = text;
			this.type = type;
			this.value = value;
		}

		/// <summary>
		/// The text that was entered.
		/// </summary>
		public string Text
		{
			get { return text; }
		}

		/// <summary>
		/// Why the entry was rejected.
		/// </summary>
		public InvalidValueType Type
		{
			get { return type; }
		}

		/// <summary>
		/// The value of the control.
		/// </summary>
		public double Value
		{
			get { return value; }
		}
	}

	/// <summary>
	/// Event data of the InvalidValue event of WebDateTimeEdit: the seven date and time fields the
	/// user entered (-1 where one is missing), why they were rejected and the date the control
	/// holds.
	/// </summary>
	public class InvalidDateEventArgs : EventArgs
	{
		private int[] fields;
		private InvalidValueType type;
		private DateTime date;

		public InvalidDateEventArgs(int[] fields, InvalidValueType type, DateTime date)
		{
			this.fields = fields;
			this.type = type;
			this.date = date;
		}

		/// <summary>
		/// The fields that were entered, as posted by the browser; -1 marks a missing field.
		/// </summary>
		public int[] Fields
		{
			get { return fields; }
		}

		/// <summary>
		/// Why the entry was rejected.
		/// </summary>
		public InvalidValueType Type
		{
			get { return type; }
		}

		/// <summary>
		/// The date of the control.
		/// </summary>
		public DateTime Date
		{
			get { return date; }
		}
	}

	/// <summary>
	/// Event data of the Click event of WebImageButton: what caused the postback.
	/// </summary>
	public class ButtonEventArgs : EventArgs
	{
		private ButtonPostBackAction action;

		public ButtonEventArgs(ButtonPostBackAction action)
		{
			this.action = action;
		}

		/// <summary>
		/// The mouse click or key that pressed the button.
		/// </summary>
		public ButtonPostBackAction Action
		{
			get { return action; }
		}
	}
}
