using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Globalization;
using Infragistics.WebUI.Util.Serialization;
using Infragistics.WebUI.Shared;


namespace Infragistics.WebUI.WebDataInput
{
	// Web MaskEdit: user control for entering a masked data
    [ LicenseProvider( typeof( UltraLicenseProvider ) ) ]
	[ ToolboxData( "<{0}:WebMaskEdit runat=server></{0}:WebMaskEdit>" ) ]
	[ DefaultProperty( "InputMask" ) ]
	[ ValidationProperty( "Value") ]
    [UltraLicense( "WebDataInput.WebMaskEdit" )]
	public class WebMaskEdit : WebTextEdit, ISupportPresetSerialization
	{
		#region ISupportPresetSerialization Members

		/// <summary>
		/// Cached only after a successful load. A missing resource or a load failure returns null,
		/// and the load is tried again on the next call.
		/// </summary>
		private XmlDocument filterDoc = null;
		XmlDocument ISupportPresetSerialization.FilterDocument
		{
			get
			{
				if (filterDoc != null)
					return filterDoc;
				
				XmlDocument xmlDocument = null;
				Stream maskFilterStream = null; 
				XmlTextReader xmlReader = null;

				try 
				{
					// The resource name must match the embedded file exactly. Otherwise the stream
					// is null and there are no presets.
					maskFilterStream = typeof(WebMaskEdit).Assembly.GetManifestResourceStream ("Infragistics.WebUI.WebDataInput.WebMaskEditPresetMask.xml");
					//get the document
					if (maskFilterStream == null) 
						return null;

					xmlReader = new XmlTextReader (maskFilterStream);
					if (xmlReader != null) 
					{
						xmlDocument = new XmlDocument ();
						xmlDocument.Load (xmlReader);
					}
					// Any exception while loading is swallowed, so the caller sees null instead of
					// an error.
					filterDoc = xmlDocument;
				}
				catch (Exception) {}
				finally
				{
					if (xmlReader != null) 
						xmlReader.Close ();

					xmlReader = null;
					if (maskFilterStream != null) 
						maskFilterStream.Close ();

					maskFilterStream = null;
				}

				return filterDoc;
			}
		}
		#endregion

		private const string DisplayModeID = "A1";
		
		///<summary>
		/// Fires when the value entered in the MaskEdit is invalid.
		///</summary>
		[LocalizedCategory("LC_Action")]
		[LocalizedDescription("LD_MaskEdit_InvalidValue")]
		public event InvalidValueHandler InvalidValue;
		/// <summary>
		/// Twelve 'C' positions, each of which accepts any character. InputMask falls back to this
		/// when ViewState holds no string.
		/// </summary>
		private const string DefInputMask = "CCCCCCCCCCCC";

		/// <summary>
		/// The mask holds a code below 21 for every input position, plus the literal character for
		/// every other position. Its length always equals txt after DoMask.
		/// </summary>
		private StringBuilder mask;
		/// <summary>
		/// The text holds the same positions as mask. An input position that is still empty holds
		/// its mask code (below 21), and a filled one holds the character typed.
		/// </summary>
		private  StringBuilder txt;
		/// <summary>
		/// True once text was loaded from a non-empty RealText. DoMask uses it together with
		/// matching lengths to skip rebuilding.
		/// </summary>
		private bool realText = false;

		/// <summary>
		/// Constructs the web mask edit
		/// 
		/// </summary>
		public WebMaskEdit() 
		{
			editType = CtrlType.Mask;
		}

		/// <summary>
		/// Sets or returns the string that defines what input is accepted by the MaskEdit
		/// </summary>
		/// <remarks>
		/// <p class="body">This is similar to the standard ole InputMask.  This tells how many characters there are in the textbox, and what the mask, or constraints are for the characters typed in it. If the tags used in the InputMask are any of the following characters: '&lt;', '&gt;', '\', 'C', 'c', 'A', 'a', 'L', 'l', '?', '0', '#', '&amp;', ' ', '(', ')', '-', ':', or '/', then they become a literal tag, and are displayed as a literal text character in the textbox. However when either the '\', '&lt;' or '&gt;' characters, then they are displayed as a literal, and do not function as a tag.  In other words, if &lt; is the first character in the inputmask, then the remaining characters will be represented as the uppercase equivalent of that character.</p>
		/// <p></p>
		/// <p class="body">Each input character in an input mask can be modified using any combination of the following input mask characters:</p>
		/// <p class="body">
		/// <table>
		/// <tr>
		/// <th>character</th>
		/// <th>Definition</th>
		/// </tr>
		/// <tr>
		/// <td valign="top" align="left">&lt;</td>
		/// <td valign="top" align="left">All subsequent characters up to the '&gt;' or the next '&lt;' are lowercase.</td></tr><tr><td valign="top" align="left">&gt;</td>
		/// <td valign="top" align="left">All subsequent characters up to the '&lt;' or the next '&gt;' are uppercase.</td>
		/// </tr>
		/// <tr>
		/// <td valign="top" align="left">\</td>
		/// <td valign="top" align="left">The next character is a literal. The character can be any valid mask character, including all mask modifiers but not 'C', 'A', 'L', '?', '0', or '#'.</td>
		/// </tr>
		/// <tr>
		/// <td valign="top" align="left">&mdash; (hard space)</td>
		/// <td valign="top" align="left">Forces user to enter a contiguous string of non-space-characters in that position.</td>
		/// </tr>

		/// <tr>
		/// <td valign="top" align="left">C</td>
		/// <td valign="top" align="left">A valid ASCII alphanumeric (0-9, a-z, A-Z) required.</td>
		/// </tr>
		/// <tr>
		/// <td valign="top" align="left">A</td>
		/// <td valign="top" align="left">A valid ASCII alphabetic character (a-z, A-Z) required.</td>
		/// </tr>
		/// <tr>
		/// <td valign="top" align="left">L</td>
		/// <td valign="top" align="left">Represents a required character displayed in the text field in uppercase or is escaped to a literal in the Text or RawText.</td>
		/// </tr>
		/// <tr>
		/// <td valign="top" align="left">?</td>
		/// <td valign="top" align="left">Represents an optional character displayed in the text field in uppercase or is escaped to a literal in the Text or RawText.</td>
		/// </tr>
		/// <tr>
		/// <td valign="top" align="left">0</td>
		/// <td valign="top" align="left">A valid signed decimal digit only.</td>
		/// </tr>
		/// <tr>
		/// <td valign="top" align="left">#</td>
		/// <td valign="top" align="left">A valid signed or unsigned decimal digit only.</td>
		/// </tr></table></p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[Editor(typeof(MaskUITypeEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_MaskEdit_InputMask")]
		[DefaultValue(WebMaskEdit.DefInputMask)] 
		public string InputMask
		{
			get
			{
				object obj = ViewState[InputMaskID];
				// the default is DefInputMask, so don't return a non-standard string
				return (obj is string) ? (string)obj : DefInputMask; 
			}
			set
			{
				ViewState [InputMaskID] = value;
				// Passing the new mask to DoMask keeps the input already typed, as raw text, when
				// the mask is replaced.
				DoMask (value);
			}
		}
		
		/// <summary>
		/// Sets or returns the character that represents a space in the input mask.  
		/// </summary>
		/// <remarks>
		/// <b class="short_p">The default is a space.</b>
		/// </remarks>
		[DefaultValue(' ')]
		[LocalizedDescription("LD_MaskEdit_PadChar")]
		[LocalizedCategory("LC_Behavior")]
		public char PadChar 
		{
			get 
			{
				object obj =ViewState[PadCharID];
				return (obj is char) ? (char)obj : ' ';
			}
			set 
			{
				// Characters below a space are stored as a space. This keeps every pad, prompt and
				// empty character at 32 or above, apart from the mask codes, which are below 21.
				ViewState [PadCharID] = value < ' ' ? ' ' : value;
			}
		}

		/// <summary>
		/// Sets and returns the Prompt character for the MaskEdit.  
		/// </summary>
		/// <remarks>
		/// When the PromptChar property is returned the current prompt character is set.  Read-only.
		/// <p class="body"> This is used when an input mask has placeholder characters for required or optional input. In the absence of a fixed-width font, the prompt character defaults to the underscore character ('_') or an asterisk ('*') to prevent the width of the prompt from changing depending on the operating-system configuration.  This is similar to the standard ole behavior of default placeholder characters.</p>
		/// </remarks>
		[DefaultValue('_')]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_MaskEdit_PromptChar")]
		public char PromptChar 
		{
			get 
			{
				object obj = ViewState[PromptCharID];
				return (obj is char) ? (char)obj : '_';
			}
			set 
			{
				ViewState [PromptCharID] = value < ' ' ? ' ' : value;
			}
		}
		
		/// <summary>
		/// Sets or returns what character should be displayed in the MaskEdit when a mask location is filled by the PadChar.  
		/// </summary>
		/// <remarks>
		/// <b class="short_p">The default is null.</b><p class="body"> Some escaped mask values will cause the PadChar to display in the textbox. Set this to the same as the PromptChar to keep the textbox from being padded with odd escaped characters, or it can can be set to null.</p>
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[DefaultValue(' ')]
		[LocalizedDescription("LD_MaskEdit_EmptyPositionChar")]
		public char EmptyPositionChar 
		{
			get 
			{
				object obj = ViewState[EmptyPositionCharID];
				return (obj is char) ? (char)obj : ' ';
			}
			set
			{
				ViewState [EmptyPositionCharID] = (value < ' ' ? ' ' : value);
			}
		}

		/// <summary>
		/// Sets or returns what characters are returned when the &quot;Value&quot; property is called.  
		/// </summary>
		/// <remarks>
		/// <b class="short_p">The default is DefDataMode.RawTextWithRequiredPrompts.</b><p class="body"> This property controls whether prompts and/or literals are returned in the string returned by the control.  The value corresponding to the PadChar in the input mask has this exact string returned by the property:</p><table border="0" cellspacing="0" cellpadding="0"><tr valign="TOP"><td valign="TOP">DefDataMode.RawText(0)</td><td valign="TOP">only characters entered by the end-user are returned.</td></tr><tr valign="TOP"><td valign="TOP">DefDataMode.RawTextWithRequiredPrompts(1),</td><td valign="TOP">only characters entered by the end-user plus prompts in required mask locations are returned.</td></tr><tr valign="TOP"><td valign="TOP">DefDataMode.RawTextWithAllPrompts(2)</td><td valign="TOP">only characters entered by the end-user plus all prompts (required and optional) are returned.</td></tr><tr valign="TOP"><td valign="TOP">DefDataMode.RawTextWithLiterals(3),</td><td valign="TOP">only characters entered by the end-user plus literals are returned.  The &lt; and &gt; characters are not returned.</td></tr><tr valign="TOP"><td>DefDataMode.RawTextWithRequiredPromptsAndLiterals(4)</td><td valign="TOP">only characters entered by the end-user plus literals and prompts in required mask locations are returned. This is used when the end-user needs to see a completed mask.</td></tr><tr valign="TOP"><td valign="TOP">DefDataMode.AllText(5)</td><td valign="TOP">prompts, literals and any characters entered by the end-user are returned. PadChar characters in required mask locations are returned as PromptChar in the returned string.</td></tr></table>
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[DefaultValue(MaskDataMode.RawTextWithRequiredPrompts)]
		[LocalizedDescription("LD_MaskEdit_DataMode")]
		public MaskDataMode DataMode 
		{
			get 
			{
				object obj = ViewState[DataModeID];
				return (obj is MaskDataMode) ? (MaskDataMode)obj : MaskDataMode.RawTextWithRequiredPrompts;
			}
			set 
			{
				ViewState [DataModeID] = value;
			}
		}
		
		/// <summary>
		/// Sets or returns whether the mask is displayed when the MaskEdit is empty.  
		/// </summary>
		/// <remarks>
		/// <b class="short_p">The default is MaskDisplayMode.BlankWhenEmpty.</b>
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[DefaultValue(MaskDisplayMode.BlankWhenEmpty)]
		[LocalizedDescription("LD_MaskEdit_DisplayMode")]
		public MaskDisplayMode DisplayMode 
		{
			get 
			{
				object obj = ViewState[DisplayModeID];
				return (obj is MaskDisplayMode) ? (MaskDisplayMode)obj : MaskDisplayMode.BlankWhenEmpty;
			}
			
			set 
			{
				ViewState [DisplayModeID] = value;
			}
		}

		/// <summary>
		///  Is currently disabled - always returns zero.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override int MaxLength
		{
			get 
			{
				return 0;
			}

			set { } 
		}

		/// <summary>
		/// Sets and returns how the MaskEdit should behave when it gains focus.
		/// </summary>
		[DefaultValue(SelectionOnFocus.SelectAll)]
		public override SelectionOnFocus SelectionOnFocus
		{
			get 
			{
				object obj =ViewState[SelectionOnFocusID];
				return (obj is SelectionOnFocus) ? (SelectionOnFocus)obj : SelectionOnFocus.SelectAll;
			}
			set { ViewState [SelectionOnFocusID] = value; }
		}

		/// <summary>
		/// Sets the display text represented by the USERTEXT property according to the RawTextTag and Input mask. This is the same as the Text property.  
		/// </summary>
		/// <remarks>
		/// Property not available at design time.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[LocalizedDescription("LD_MaskEdit_RawText")]
		public string RawText 
		{
			get 
			{
				return GetRawTxt (MaskDataMode.RawText, false);
			}
			set 
			{
				SetRawTxt (value);
			}
		}
		/// <summary>
		/// Sets or returns the value of the control as a user defined object.
		/// </summary>
		public override object Value
		{
			get
			{
				// DataMode 3 and above reads through GetTxt, so literals are included. Lower modes
				// return only the input positions.
				return this.DataMode >= MaskDataMode.RawTextWithLiterals 
					? GetTxt (this.DataMode, this.EmptyPositionChar) 
					: GetRawTxt(this.DataMode, false);
			}
			set
			{
				// Null clears the control, because an empty string fills no positions.
				if (value == null) value = string.Empty;
				if ( this.DataMode >= MaskDataMode.RawTextWithLiterals )
				{
					this.Text = value.ToString();
				}
				else
				{
					SetRawTxt(value.ToString());
				}
			}
		}
	

		/// <summary>
		/// Sets or returns the text returned by the control.
		/// </summary>
		/// <remarks>
		/// Setting this to null will empty the control.
		/// <p class="body">The value returned by this property is dependent on the value of the DataMode property.</p>
		/// <p class="body">This is a transient, display only value based on user-input, unless the ResetText() method is pressed.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text 
		{
			get 
			{
				return GetTxt (MaskDataMode.AllText, PadChar);
			}
			
			set 
			{
				SetTxt (value);
			}
		}

		/// <summary>
		/// Determines whether the Property page should store or not the Text property.
		/// </summary>
		/// <returns></returns>
		protected override bool ShouldSerializeText ()
		{
			return ShouldSerializeRealText ();
		}

		/// <summary>
		/// This is a method to clear the input on the MaskEdit.
		/// </summary>
		public override void ResetText ()
		{
			ResetRealText ();
		}

        /// <summary>
        /// Sets or returns the combination of literals/prompts and customer entered data for the MaskEdit.
        /// </summary>
        /// <remarks>
        /// This is a transient property that does not survive postbacks. This property controls the actual string that is persisted and not what is displayed in the MaskEdit after user input.
        /// </remarks>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        public string RealText
        {
            get
            {
                return this.PersistantText;
            }

            set
            {
                this.PersistantText = value;
            }
        }

				
		/// <summary>
		/// Determines whether the Property page should store or not the RealText property.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeRealText ()
		{
			DoMask (null);
			int iMask = mask.Length;
			while (iMask-- > 0) 
			{
				// Serialize only when some input position holds a typed character, that is, its
				// mask code was replaced by a character of 21 or above.
				if (mask[iMask] < 21 && iMask < txt.Length && txt[iMask] >= 21) 
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// This is a method to clear the input on the MaskEdit.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetRealText () 
		{
			if (txt == null && RealText.Length == 0) 
				return;
			
			DoMask (null);

			int iTxt = txt.Length;
			while (iTxt-- > 0) 
			{
				// Writing the mask code back into an input position marks it as unfilled. Literal
				// positions are never changed.
				if (mask[iTxt] < 21) 
				{
					txt[iTxt] = mask[iTxt];
				}
			}
			this.UpdateDesigner0 ();
		}

		/// <summary>
		/// Returns the text value rendered on the client.
		/// </summary>
		/// <returns></returns>
		public override string GetClientText ()
		{
			DoMask (null);
			return GetTxt (MaskDataMode.RawTextWithRequiredPromptsAndLiterals, (int)PadChar, txt);
		}

        /// <summary>
        /// Overridden to initialize the control with values stored in the ViewState object.
        /// </summary>
        /// <param name="savedState"></param>
		protected override void LoadViewState (object savedState)
		{
			string s = InputMask;
			// If the loaded state brings a different mask, the position buffers no longer line up,
			// so txt is rebuilt from RealText.
			base.LoadViewState (savedState);
			if (!s.Equals(InputMask)) 
				UpdateFromRealText ();
		}

		private void UpdateFromRealText ()
		{
			DoMask (null);

		    string realText = this.RealText;
		    
            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i] < 21)
                {
                    // Characters of 31 or below in RealText are treated as unfilled and get the
                    // mask code back.
                    txt[i] = i < realText.Length && realText[i] > 31 ? realText[i] : mask[i]; 
                }
            }
		}

        /// <summary>
        /// Returns a string value to represent the masked value a validator can use to validate this control.
        /// </summary>
        /// <returns></returns>
		public override string GetValidatorValue ()
		{
			return DataMode >= MaskDataMode.RawTextWithLiterals 
				? GetTxt (DataMode, 0, null) 
				: GetRawTxt(DataMode, 0, null, false);
		}

		#region HTML RenderProps
		/// <summary>	
		/// Method of the IRenderProps interface used to RENDER the control properties to client side.
		/// 
		/// <seealso cref="Infragistics.WebUI.Shared.IRenderProps"/>
		/// <seealso cref="Infragistics.WebUI.Shared.IRenderProps.RenderProps(StringBuilder)"/>
		/// </summary>
		public override void RenderProps(StringBuilder str) 
		{
			str.Append( '"' ).Append( WebTextEdit.ToClientString( GetRawTxt( MaskDataMode.RawTextWithAllPrompts, true ) ) ).Append( "\",\"" );
			str.Append( WebTextEdit.ToClientString( InputMask ) ).Append( "\",\"" );
			str.Append( WebTextEdit.ToClientString( PromptChar ) ).Append( WebTextEdit.ToClientString( PadChar ) );
			// The display mode is sent inverted: Mask (0) is sent as 1 and BlankWhenEmpty (1) as
			// 0. Prompt, pad and empty characters are each appended as one character with no
			// separator, so the client reads them by position.
			str.Append( WebTextEdit.ToClientString( EmptyPositionChar ) ).Append( (int)DataMode ).Append( 1 - (int)DisplayMode ).Append( '"' );
		}
		#endregion //HTML RenderProps

		/// <summary>
		/// Method allowing developers to programmatically determine if all required mask fields have been entered.
		/// </summary>
		/// <returns></returns> 
		public bool IsRequiredMaskFilled ()
		{
			DoMask (null);
			
			for (int i = 0; i < txt.Length; i++) 
			{
				// An unfilled position with an odd code is a required one. Flag gives odd codes to
				// '&', 'A', 'L' and '#'/'0', and case modifiers add 2 or 4, which keeps the
				// parity.
				if (txt[i] < 21 && (1 == (txt[i] & 1)))
					return false;
			}
			
			return true;
		}

		/// <summary>
		/// Updates the Design Timeattributes.
		/// </summary>
		protected override void UpdateDesigner0 ()
		{
			base.UpdateDesigner0 ();

			this.UpdateDesigner("RealText");
			this.UpdateDesigner("RawText");
			this.UpdateDesigner("RawTextWithPrompts");
		}
		//
		// Returns text with a possible mask
		//
		private string GetTxt (MaskDataMode prompts, char emptyChar) 
		{
			return GetTxt (prompts, emptyChar, null);
		}
		private string GetTxt (MaskDataMode prompts, int emptyChar, StringBuilder text) 
		{
			DoMask (null);

			bool empty;
			if (null == text) 
			{
				empty = false;
				text = txt;
			}
			else 
			{
				// Blanking applies only to a buffer passed in. The control's own txt is never
				// blanked here.
				empty = DisplayMode == MaskDisplayMode.BlankWhenEmpty;
			}
			
			StringBuilder str = new StringBuilder(text.Length+1);
			
			for (int i = 0; i < text.Length; i++) 
			{
				int c = text[i];
				if (c < 21) 
				{
					// Literal-keeping modes skip unfilled positions. The
					// required-prompts-and-literals mode skips only the even (optional) codes.
					if (prompts == MaskDataMode.RawTextWithLiterals || (prompts == MaskDataMode.RawTextWithRequiredPromptsAndLiterals && (c & 1) == 0)) 
					{
						// continue
						continue;
					}
					
					c = emptyChar;
					// An empty character below 1, such as the 0 passed by GetValidatorValue, drops
					// unfilled positions completely.
					if (c < 1) 
						continue;
				}
				else 
				{
					// Only a typed character in an input position counts as content. Literals
					// alone leave the result blank.
					if (empty && mask[i] < 21) 
						empty = false;
				}
				
				str.Append((char)c);
			}
			
			return empty ? string.Empty : str.ToString ();
		}
		//
		// Update text with user string. This should update the buffers and 
		// keep the raw text tag in step with the text. The double buffer is 
		// very bad for performance. Need to look at the feasibility of doing a 
		// single buffer which maintains the text and raw text. Or do the buffering
		// on demand.
		//
		private StringBuilder SetTxt (string v) 
		{
			return SetTxt (v, false);
		}
		private StringBuilder SetTxt (string v, bool renderValue)
		{
			DoMask(null); // refresh
		    
            int maxLen = this.mask.Length;

            // When renderValue is true, a scratch buffer is used so that rendering never changes
            // the control's own text or RealText.
            StringBuilder buf = renderValue ? new StringBuilder(maxLen+1) : this.txt; // for tag text, the length is better known
            
            buf.Length = 0;
            buf.Append(this.mask.ToString());
		    
            if (v == null)
                v = string.Empty;
		    
            for (int i = 0; i < maxLen; i++)
            {
                // The value is matched position by position with the whole display string,
                // literals included. For example, with mask "(000)" the digits must sit at indexes
                // 1 to 3 of v.
                if ((mask[i] < 21) && (i < v.Length)) 
                {
                    buf[i] = (char)FilterChar(mask[i], v, i);
                }
            }
    
            if (!renderValue)
            {
                this.txt = buf;
                // RealText is kept in step with txt so that DoMask can rebuild the same positions
                // on the next request.
                this.RealText = buf.ToString();
                this.UpdateDesigner0();
            }

            return buf;
		}
		//
		// The same thing for the raw text
		//
		private string GetRawTxt (MaskDataMode prompts, bool script) 
		{
			// In script mode, 3 is passed so the result is not blanked when nothing is filled: 3
			// is below 32, but the unfilled positions are written as the "~^+=" marker and not as
			// that character.
			return GetRawTxt (prompts, script ? '\x0003' : EmptyPositionChar, null, script); // '\x0003' - don't care
		}
		private string GetRawTxt (MaskDataMode prompts, int emptyChar, StringBuilder text,  bool script)
		{
			StringBuilder str = new StringBuilder();

			DoMask (null);

			if (null == text) 
				text = txt;
			
			bool empty = false;
			
			for (int i = 0; i < mask.Length; i++) 
			{
				if (mask[i] < 21) 
				{
					int c = text[i];
					
					if (c >= 21) 
					{
						str.Append((char)c);
						// Despite its name, this flag turns true when at least one position holds
						// a typed character.
						empty = true;
					}
					else 
					{
						// The required-prompts mode outputs a character only for unfilled odd
						// (required) codes. The other prompt modes output every unfilled position.
						if (prompts != MaskDataMode.RawTextWithRequiredPrompts || (c & 1) != 0) 
						{
							if (MaskDataMode.RawText != prompts && emptyChar > 0) 
							{
								if (script) 
								{
									str.Append ("~^+=");
								}
								else 
								{
									str.Append ((char)emptyChar);
								}
							}
						}
					}
				}
			}
			
			// If the empty character is below 32 and nothing is typed, the result is an empty
			// string, never a row of control characters.
			return (emptyChar < 32 && !empty) ? string.Empty : str.ToString ();
		}

		/// <summary>
		/// Text in the control without the mask. Mostly interesting for &quot;script&quot; numeric edit.
		/// </summary>
		/// <param name="v"></param>
		private StringBuilder SetRawTxt (string v) 
		{
			return SetRawTxt (v, false);
		}
		
		/// <summary>
		/// Text in the control without the mask. Mostly interesting for &quot;script&quot; numeric edit.
		/// </summary>
		/// <param name="v"></param>
		private StringBuilder SetRawTxt (string v, bool renderValue) 
		{
			DoMask (null); // refresh
			
			int maxLen = this.mask.Length;
			
			StringBuilder buf = renderValue ? new StringBuilder(maxLen+1) : this.txt; // for tag text, the length is better known
			buf.Length = 0;
			buf.Append(this.mask.ToString());
			
			if (v == null) 
				v = string.Empty;
			
			// j advances only over characters that were used. With mask "(000)-00" and v "12345",
			// the result is "(123)-45".
			for (int i = 0, j = 0; i < maxLen; i++)
			{
				if ((mask[i] < 21) && (j < v.Length))
				{
					buf[i] = (char)FilterChar (mask[i], v, j++);
				}
			}
			
			if (!renderValue) 
			{
			txt = buf;
			RealText = buf.ToString();
				UpdateDesigner0 ();
			}

			return buf;
		}
		//
		// Does the mask cleanup, etc
		//
		private void DoMask (string m)
		{
			bool ready = (null == m);
			string rawText = null;

			// Rebuilding is skipped only when both buffers exist with equal lengths and were
			// loaded from RealText.
			bool cache = realText && null != mask && null != txt && txt.Length == mask.Length;

			if (ready)
			{
				if (cache) 
					return;

				m = InputMask;
			}
			else if (cache) 
			{
				// See if the raw text is different from the text we have
				// Preserve the raw text if it looks different.
				rawText = GetRawTxt(MaskDataMode.RawText, 0, null, false);
			}

			int saveFlag = 0;
			
			string textForCopy = string.Empty;

			string text = string.Empty;
			if (ready) 
				text = RealText;

			txt = new StringBuilder(text);

			// An empty RealText leaves the cache flag false, so later calls rebuild again.
			realText = text.Length > 0;
			
			if (null != mask) 
			{
				StringBuilder newtext = new StringBuilder();

				for (int i = 0; i < mask.Length; i++)
				{
					if (mask[i] < 21 && i < txt.Length)
					{
						newtext.Append(txt[i]);
					}
				}

				textForCopy =  newtext.ToString();
			}

			txt = new StringBuilder();
			mask = new StringBuilder();

			int textPtr = 0;
			int textPtr2 = 0;
			
			for (int i = 0; i < m.Length; i++) 
			{
				char c = m[i];
				
				int k = c;
				
				int f = Flag (c, saveFlag);
				
				if (f != 0) 
				{
					if (f < 0) 
					{
						// '>' gives -1 and '<' gives -2. Repeating the same modifier turns it off.
						// With "ab" after '>', codes are shifted by +2 (upper case).
						saveFlag = (saveFlag == -f) ? 0 : -f;
						continue;
					}
					
					mask.Append((char)f);
					
					// Characters carried over from the old mask are used first. After them, the
					// RealText character at the same display index is used.
					if (textPtr < textForCopy.Length) 
					{
						f = FilterChar (f, textForCopy, textPtr);
					}
					else if (textPtr2 < text.Length) 
					{
						f = FilterChar (f, text, textPtr2);
					}
					textPtr++;
				}
				else if (k == '\\' && i+1 < m.Length && 0 != Flag (m[i+1], 0)) 
				{
					mask.Append((char)(f = m[++i]));
				}
				else 
				{
					mask.Append((char)(f = k));
				}
				
				txt.Append((char)f);
				textPtr2++;
			}

			if (null != rawText) 
			{
				// Reset data preserving the raw text tag, normally called only for redefinition of mask
				SetRawTxt (rawText);
			}
		}

		
		internal static int Flag (int c, int upLow) 
		{		
			switch (c) 
			{ 
				case '>': return -1; 
				case '<': return -2; 
				// Codes 1 to 6 accept any character, 7 to 12 letters or digits, 13 to 18 letters
				// only, and 19 to 20 digits only. Odd codes are required and even codes optional.
				case '&': c = 1; break;
				case 'C': c = 2; break;
				case 'A': c = 7; break;
				case 'a': c = 8; break;
				case 'L': c = 13; break;
				case '?': c = 14; break;
				case '#':
					// Digit codes come back before the case shift is added, so they never reach 21
					// or above.
					return 19;
				case '0':
					return 19;
				case '9':
					return 20;
				default: 
					return 0;
			}
			
			// upLow is 0, 1 (upper) or 2 (lower). For example, 'A' after '<' gives 7 + 4 = 11.
			return c + upLow * 2;
		}
		
		/// <summary>
		/// Check a character vs its position in the mask.
		/// </summary>
		/// <param name="f"></param>
		/// <param name="s"></param>
		/// <param name="i"></param>
		/// <returns></returns>
		private int FilterChar (int f, string s, int i) 
		{
			int c = s[i];
			
			// A control character in the input leaves the position unfilled.
			if (c < 21)
				return f;
			
			// The group is (f-1)/6. For example, code 11 gives (11-1)/6 = 1, so letters or digits
			// are accepted.
			switch ((f-1)/6) 
			{
				// letters or digits:
				case 1:
					if (!Char.IsLetter ((char)c))
						return Char.IsDigit ((char)c) ? c : f;
					break;
				// letters:
				case 2:
					if (!Char.IsLetter ((char)c))
						return f;
					break;
				// digits:
				case 3: return Char.IsDigit ((char)c) ? c : f;
			}

			// case conversion of the accepted character:
			switch ((f-1) / 2 % 3) 
			{
				case 0: return c; // unchanged
				case 1: return Char.ToUpper ((char)c, CultureInfo.InvariantCulture);
				default: return Char.ToLower ((char)c, CultureInfo.InvariantCulture);
			}
		}
        /// <summary>
        /// Overriden to set the value of ProcessField0 to the value for this control passed in Request.Form.
        /// </summary>
        /// <param name="value">The value passed in the form.</param>
        /// <param name="old">True if the value is the old value.</param>
        protected override void SetPostValue(string value, bool old)
		{
			if ( old )
			{
				if ( !this.IsRequiredMaskFilled( ) )
					this.invalidValue = new EventArgs( );
			}
			else
			{
				int len = value.Length;
				// A trailing 0x1E character marks the posted value as invalid. It is removed
				// before the text is applied.
				if ( len > 0 && value[len-1] == ((char)0x1E) )
				{
					this.invalidValue = new EventArgs( );
					value = value.Substring( 0, len - 1 );
				}

				this.SetTxt( value );
			}
		}

        /// <summary>
        /// Corrects any http encoding of the passed in value. Overrode to account for masked values
        /// </summary>
		public override string RenderValue(object value)
		{
			if (value == null)
				value = string.Empty;
			else if (!(value is string))
				value = value.ToString();

			// Renders into a scratch buffer, so the control's state stays as it is.
			StringBuilder buf = DataMode >= MaskDataMode.RawTextWithLiterals 
				? SetTxt((string)value, true) 
				: SetRawTxt((string)value, true);

			return GetTxt (MaskDataMode.RawTextWithRequiredPromptsAndLiterals, (int)PadChar, buf);
		}


		/// <summary>
		/// Overridden to process invalid value
		/// </summary>
        protected override void OnInvalidValue()
        {
            // Raised only when the post-back handling recorded an invalid value and a handler is
            // attached.
            if (this.InvalidValue != null && null != this.invalidValue)
                this.InvalidValue(this, this.invalidValue);
        }
	}
}
