using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Principal;

namespace ZENVAREL.Persistence
{
    /// <summary>
    /// Component that will remember a form's last size/position/window state from known locations
    /// </summary>
    [Designer(typeof(RestoreFormLocationDesigner))]
    [ProvideProperty("Name",typeof(string))]
    public class RestoreFormLocation : Component, IExtenderProvider
    {
        public RestoreFormLocation()
        {
            m_ParentForm = null;
            // Name picks the registry subkey under FormPositions, so two forms with the same Name
            // share one saved position.
            this.Name = @"Main";
            InitializeComponent();
        }

        public RestoreFormLocation(IContainer container)
        : this()
        {
            container.Add(this);
            // The base constructor already called InitializeComponent, so this second call
            // replaces the components container.
            InitializeComponent();
        }

        public string Name { get; set; }

        /// <summary>
        /// This is the default form state if the form was not previously persisted.
        /// </summary>
        [DefaultValue(typeof(FormWindowState),"Normal")]
        public FormWindowState DefaultFormState { get; set; }

        public string GetName() => Name;
        public void SetName(string strNewName) => Name = strNewName;
        /// <summary>
        /// This component extends the name property of forms
        /// </summary>
        /// <param name="oTestObject"></param>
        /// <returns></returns>
        public bool CanExtend(object oTestObject) => oTestObject is Form;

        [Browsable(false)]
        public Control Parent
        {
            get => m_ParentForm;
            set {
                // Setting the same form again does nothing, so its handlers are never attached
                // twice.
                if (!ReferenceEquals(m_ParentForm,value))
                {
                    // Parent has changed
                    Form Host = value as Form;
                    if (Host == null)
                    {
                        throw new ArgumentException("Must be a form","value");
                    }

                    // Handlers are attached only at run time, so placing the component in the
                    // designer never touches the registry.
                    if (!DesignMode && (m_ParentForm != null) )
                    {
                        m_ParentForm.Load -= ParentForm_Load;
                        m_ParentForm.FormClosed -= ParentForm_Closed;
                    }
                    m_ParentForm = Host;

                    if (!DesignMode)
                    {
                        m_ParentForm.Load += ParentForm_Load;
                        m_ParentForm.FormClosed += ParentForm_Closed;
                    }
                }
            }
        }

        /// <summary>
        /// Event handler fired when the user closes a form - we save it's last state in the registry at this point
        /// </summary>
        /// <param name="sender">who sent the event</param>
        /// <param name="e">event arguments</param>
        private void ParentForm_Closed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (m_ParentForm != null)
                {
                    // Values are saved after the form closes. A form closed while maximized or
                    // minimized saves its normal bounds together with its state.
                    Rectangle rcBounds = (m_ParentForm.WindowState == FormWindowState.Normal) ? m_ParentForm.Bounds : m_ParentForm.RestoreBounds;
                    using (RegistryKey key = KnownLocations.UserAppDataRegistry(false).CreateSubKey(@"FormPositions\" + Name) )
                    {
                        key.SetValue(@"left", rcBounds.Left, RegistryValueKind.DWord);
                        key.SetValue(@"top", rcBounds.Top, RegistryValueKind.DWord);
                        key.SetValue(@"width", rcBounds.Width, RegistryValueKind.DWord);
                        key.SetValue(@"height", rcBounds.Height, RegistryValueKind.DWord);
                        // The enum is stored as a number so it can be cast back to FormWindowState
                        // on load.
                        key.SetValue(@"state", m_ParentForm.WindowState, RegistryValueKind.DWord);
                    }
                }
            }
            catch (SecurityException)
            {
                // disregard the error
            }
        }

        /// <summary>
        /// Event handler fired when the user loads a form - we restore it's last state from the registry at this point
        /// </summary>
        /// <param name="sender">Who sent the event</param>
        /// <param name="e">Event information</param>
        private void ParentForm_Load(object sender, EventArgs e)
        {
            try
            {
                if (m_ParentForm != null)
                {
                    using (RegistryKey key = KnownLocations.UserAppDataRegistry(false).OpenSubKey(@"FormPositions\" + Name) )
                    {
                        if (key != null)
                        {
                            // A value missing from the key falls back to the form's current value.
                            // A value stored with a different type fails the cast.
                            int left = (int)key.GetValue(@"left", m_ParentForm.Left);
                            int top = (int)key.GetValue(@"top", m_ParentForm.Top);
                            int width = (int)key.GetValue(@"width", m_ParentForm.Width);
                            int height = (int)key.GetValue(@"height", m_ParentForm.Height);

                            FormWindowState state = (FormWindowState)key.GetValue("state", m_ParentForm.WindowState);
                            // A minimized state is never restored, so the window does not reopen
                            // hidden on the taskbar.
                            if (state == FormWindowState.Minimized)
                            {
                                state = FormWindowState.Normal;
                            }

                            // Only the title bar strip is tested, so the window is restored only
                            // if it could still be dragged.
                            Rectangle rcTitleBar = new Rectangle(left, top, width, Math.Min(height, SystemInformation.CaptionHeight) );

                            Screen CurrentScreen = Screen.FromRectangle(rcTitleBar);     // are we on a present screen
                            if (CurrentScreen != null)
                            {
                                // If the saved position is not on any current working area, the
                                // form keeps its designer position and DefaultFormState is not
                                // applied.
                                if (CurrentScreen.WorkingArea.IntersectsWith(rcTitleBar))
                                {
                                    // our restored location is on a present screen
                                    m_ParentForm.SuspendLayout();
                                    m_ParentForm.Left = left;
                                    m_ParentForm.Top = top;
                                    m_ParentForm.Width = width;
                                    m_ParentForm.Height = height;
                                    m_ParentForm.WindowState = state;
                                    m_ParentForm.ResumeLayout();
                                }
                            }
                        }
                        else
                        {
                            // The default state is applied only when nothing was ever saved for
                            // this Name.
                            m_ParentForm.WindowState = DefaultFormState;
                        }
                    }
                }
            }
            catch (SecurityException )
            {
                // disregard the error
            }
        }

        #region Variables

        Form m_ParentForm;
        private IContainer components;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        { components = new System.ComponentModel.Container(); }

        #endregion
    }

    internal class RestoreFormLocationDesigner : ComponentDesigner
    {
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            // Treats the first component of the design container as the host form and names the
            // position key after it.
            Control parentControl = Component.Site.Container.Components[0] as Control;
            RestoreFormLocation Loc = Component as RestoreFormLocation;

            if ((parentControl != null) && (Loc != null))
            {
                Loc.Parent = parentControl;
                Loc.Name = parentControl.Name;
            }
            base.InitializeNewComponent(defaultValues);
        }
    }
}
