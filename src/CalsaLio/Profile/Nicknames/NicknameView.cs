/*
 * Wraps an InputField. The mediator writes the displayed nickname, and when editing ends the view
 * raises OnInput with the field's current text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using strange.extensions.mediation.impl;
using CalsaLio.Utils.Extensions;

namespace CalsaLio.Profile.Nicknames
{
	[RequireComponent(typeof(InputField))]
	public class NicknameView : View
	{
		private InputField nicknameInput;
		
		private InputField NicknameInput 
		{ 
			get 
			{ 
				if (nicknameInput == null)
					nicknameInput = GetComponent<InputField>();
					
				return nicknameInput;
			} 
		}
		
		public string Nickname { set { NicknameInput.text = value; } }
		
		public event UnityAction<string> OnInput;
		
		/// <summary>
		/// Listens only while enabled, so a disabled view raises no input events.
		/// </summary>
		private void OnEnable()
		{
			NicknameInput.onEndEdit.AddListener(OnEndEdit);
		}
		
		private void OnDisable()
		{
			NicknameInput.onEndEdit.RemoveListener(OnEndEdit);
		}
		
		private void OnEndEdit(string value)
		{
			OnInput.Dispatch(NicknameInput.text);
		}
	}
}
