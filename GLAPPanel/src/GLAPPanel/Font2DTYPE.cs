/*
 * Holds the font, color, weight, character set and pitch settings for 2D text, and reports each
 * change through one event. Weight, charset and pitch are stored as raw unsigned numbers. The
 * Bold, Charset and Pitch properties translate between those numbers and enum values in both
 * directions. Font_Bold, Font_Charset and Font_Pitch return the raw numbers. Each setter writes
 * its field and raises PropertyChanged only when the new value differs, passing a
 * Font2DTypePropertyEventArgs that names the property that changed.
 */
using System;

namespace GLAPPanel
{
    using System.ComponentModel;
    using System.Drawing;

    public class Font2DTypePropertyEventArgs : EventArgs
    {
        /// <summary>
        /// Names the setting that changed; it is set only by the constructors and cannot change
        /// afterwards.
        /// </summary>
        private mcFont2DTypeProperty m_property;

        public Font2DTypePropertyEventArgs(mcFont2DTypeProperty property)
        {
            this.m_property = property;
        }

        /// <summary>
        /// With no argument, the event args report Font as the changed property.
        /// </summary>
        public Font2DTypePropertyEventArgs()
        {
            this.m_property = mcFont2DTypeProperty.Font;
        }

        public mcFont2DTypeProperty Property
        {
            get
            {
                return this.m_property;
            }
        }
    }

    [TypeConverter(typeof(SimpleTypeConverter))]
    public class GARTETROFont2DType : IDisposable
    {

        protected System.Drawing.Font m_font;
        protected System.Drawing.Color m_color;
        /// <summary>
        /// Raw weight, charset and pitch numbers all start at 0, which the getters read as
        /// DONTCARE, ANSI_SET and DEFAULT, matching the DefaultValue(0) attributes.
        /// </summary>
        protected uint m_bold;
        protected uint m_charset;
        protected uint m_pitch;

        /// <summary>
        /// Starts with the values the [DefaultValue] attributes below state.
        /// </summary>
        public GARTETROFont2DType()
        {
            this.m_font = new System.Drawing.Font("Arial", 12f);
            // Black, matching the DefaultValue of 0,0,0 declared on Color.
            this.m_color = System.Drawing.Color.FromArgb(0, 0, 0);
        }

        /// <summary>
        /// Disposes whichever Font is held at that moment, including one assigned through the Font
        /// setter, so that Font object is unusable afterwards.
        /// </summary>
        public virtual void Dispose()
        {
            this.m_font.Dispose();
        }


        [Browsable(false)]
        public event Font2DTypePropertyEventHandler PropertyChanged;

        /// <summary>
        /// Returns the stored number, not the FONTBOLD mapping that Bold gives.
        /// </summary>
        public uint Font_Bold()
        {
            return this.m_bold;
        }

        public uint Font_Charset()
        {
            return this.m_charset;
        }

        public uint Font_Pitch()
        {
            return this.m_pitch;
        }

        [DefaultValue(typeof(Font), "Arial; 12.0pt"), Description("Font used for text")]
        public System.Drawing.Font Font
        {
            get
            {
                return this.m_font;
            }
            set
            {
                // Assigning the value already held raises no event.
                if (this.m_font != value)
                {
                    this.m_font = value;
                    // The null check skips raising the event when no handler is attached.
                    if (this.PropertyChanged != null)
                    {
                        Font2DTypePropertyEventArgs args = new Font2DTypePropertyEventArgs(mcFont2DTypeProperty.Font);
                        this.PropertyChanged(this, args);
                    }
                }
            }
        }

        [DefaultValue(typeof(Color), "0,0,0"), Description("Color of font")]
        public System.Drawing.Color Color
        {
            get
            {
                return this.m_color;
            }
            set
            {
                if (this.m_color != value)
                {
                    this.m_color = value;
                    if (this.PropertyChanged != null)
                    {
                        Font2DTypePropertyEventArgs args = new Font2DTypePropertyEventArgs(mcFont2DTypeProperty.Color);
                        this.PropertyChanged(this, args);
                    }
                }
            }
        }

        [DefaultValue(0), Description("Weight of font")]
        public FONTBOLD Bold
        {
            get
            {
                // Only 0, 0x190 and 0x2bc map to their own names, and every other stored number
                // reads as BLACK, including the 900 that BLACK stores. For example, setting BOLD
                // stores 700, which equals 0x2bc, so it reads back as BOLD.
                switch (this.m_bold)
                {
                    case 0:
                        return FONTBOLD.DONTCARE;

                    case 0x190:
                        return FONTBOLD.NORMAL;

                    case 0x2bc:
                        return FONTBOLD.BOLD;
                }
                return FONTBOLD.BLACK;
            }
            set
            {
                uint newValue;

                // An enum value outside the four listed names falls to the default branch, stores
                // 0 and reads back as DONTCARE.
                switch (value)
                {
                    case FONTBOLD.DONTCARE:
                        newValue = 0;
                        break;

                    case FONTBOLD.NORMAL:
                        newValue = 0x190;
                        break;

                    case FONTBOLD.BOLD:
                        newValue = 700;
                        break;

                    case FONTBOLD.BLACK:
                        newValue = 900;
                        break;

                    default:
                        newValue = 0;
                        break;
                }
                // The comparison is on stored numbers, so assigning the weight already held raises
                // nothing.
                if (this.m_bold != newValue)
                {
                    this.m_bold = newValue;
                    if (this.PropertyChanged != null)
                    {
                        Font2DTypePropertyEventArgs args = new Font2DTypePropertyEventArgs(mcFont2DTypeProperty.Bold);
                        this.PropertyChanged(this, args);
                    }
                }
            }
        }

        [DefaultValue(0), Description("Character set of font")]
        public FONTCHARSET Charset
        {
            get
            {
                // Numbers other than the five listed read as SYMBOL_SET, including the 2 that
                // SYMBOL_SET stores. For example, setting GREEK_SET stores 0xa1, which reads back
                // as GREEK_SET.
                switch (this.m_charset)
                {
                    case 0:
                        return FONTCHARSET.ANSI_SET;

                    case 1:
                        return FONTCHARSET.DEFAULT_SET;

                    case 0x88:
                        return FONTCHARSET.CHINESEBIG5_SET;

                    case 0xa1:
                        return FONTCHARSET.GREEK_SET;

                    case 0xcc:
                        return FONTCHARSET.RUSSIAN_SET;
                }
                return FONTCHARSET.SYMBOL_SET;
            }
            set
            {
                uint newValue;

                switch (value)
                {
                    case FONTCHARSET.ANSI_SET:
                        newValue = 0;
                        break;

                    case FONTCHARSET.DEFAULT_SET:
                        newValue = 1;
                        break;

                    case FONTCHARSET.SYMBOL_SET:
                        newValue = 2;
                        break;

                    case FONTCHARSET.GREEK_SET:
                        newValue = 0xa1;
                        break;

                    case FONTCHARSET.RUSSIAN_SET:
                        newValue = 0xcc;
                        break;

                    case FONTCHARSET.CHINESEBIG5_SET:
                        newValue = 0x88;
                        break;

                    // An enum value outside the six listed names stores 0, which reads back as
                    // ANSI_SET.
                    default:
                        newValue = 0;
                        break;
                }
                if (this.m_charset != newValue)
                {
                    this.m_charset = newValue;
                    if (this.PropertyChanged != null)
                    {
                        Font2DTypePropertyEventArgs args = new Font2DTypePropertyEventArgs(mcFont2DTypeProperty.Charset);
                        this.PropertyChanged(this, args);
                    }
                }
            }
        }

        [DefaultValue(0), Description("Pitch of font")]
        public FONTPITCH Pitch
        {
            get
            {
                // 0 reads as DEFAULT and 1 as FIXED. Every other stored number reads as VARIABLE.
                if (this.m_pitch == 0)
                {
                    return FONTPITCH.DEFAULT;
                }
                if (this.m_pitch == 1)
                {
                    return FONTPITCH.FIXED;
                }
                return FONTPITCH.VARIABLE;
            }
            set
            {
                uint newValue;

                // FIXED stores 1, VARIABLE stores 2, and DEFAULT or any unlisted enum value stores 0,
                // which reads back as DEFAULT.
                if (value != FONTPITCH.FIXED)
                {
                    if (value == FONTPITCH.VARIABLE)
                    {
                        newValue = 2;
                    }
                    else
                    {
                        newValue = 0;
                    }
                }
                else
                {
                    newValue = 1;
                }
                // For example, switching from FIXED to VARIABLE changes the stored 1 to 2 and
                // raises the event with Pitch. Setting FIXED again while it is already FIXED
                // raises nothing.
                if (this.m_pitch != newValue)
                {
                    this.m_pitch = newValue;
                    if (this.PropertyChanged != null)
                    {
                        Font2DTypePropertyEventArgs args = new Font2DTypePropertyEventArgs(mcFont2DTypeProperty.Pitch);
                        this.PropertyChanged(this, args);
                    }
                }
            }
        }

        /// <summary>
        /// Lets derived classes raise PropertyChanged with a sender and arguments of their
        /// choosing. It does nothing when no handler is attached.
        /// </summary>
        protected void raise_PropertyChanged(object sender, Font2DTypePropertyEventArgs e)
        {

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(sender, e);
            }
        }
    }
}
