/*
 * Drives a full-screen loading panel found at "Canvas/big_loading". The constructor looks up the
 * panel's image, slider and text children once. The text setters store the error, title and tip
 * strings and redraw only when a value actually changes. Show toggles the object and subscribes to
 * App.UpdateEvent while the panel is visible, so each frame polls the progress source to move the
 * slider and rewrite the first tip. Text set while the panel is hidden is kept and drawn on the
 * next show.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace loading
{
    internal class BigLoadingPanel
    {
        RawImage _bg_img;
        Slider _prog_bar;
        Text _txt_error;
        GameObject _title_box;
        Text _txt_tip1;
        Text _txt_tip2;
        IProgress _prog_info;
        ProgressFormater _prog_fmt;

        string _error;
        string _title;
        string _tip1;
        string _tip2;

        GameObject gameObject;
        bool visible;

        public BigLoadingPanel()
        {
            // Init runs straight after this lookup and reads children of the found object, so the
            // panel must exist in the scene when this is constructed.
            gameObject = GameObject.Find("Canvas/big_loading");

            Init();
        }

        public bool Visible
        {
            get { return visible; }
        }

        public string BackImageId
        {
            set { mygui_ext.SetRawImage(_bg_img, value, true); }
        }

        public string Error
        {
            set
            {
                if (_error != value)
                {
                    _error = value;
                    UpdateUI();
                }
            }
        }

        public string Title
        {
            set
            {
                if (_title != value)
                {
                    _title = value;
                    UpdateUI();
                }
            }
        }

        public string Tip1
        {
            set
            {
                if (_tip1 != value)
                {
                    _tip1 = value;
                    UpdateUI();
                }
            }
        }

        public string Tip2
        {
            set
            {
                if (_tip2 != value)
                {
                    _tip2 = value;
                    UpdateUI();
                }
            }
        }

        public IProgress Progress
        {
            set { _prog_info = value; }
        }

        public ProgressFormater ProgressFormater
        {
            set { _prog_fmt = value; }
        }

        private void Init()
        {
            _bg_img = gameObject.GetComponent<RawImage>();
            _prog_bar = gameObject.FindChild<Slider>("prog_bar", false, true);
            _txt_error = gameObject.FindChild<Text>("error", false, true);
            _title_box = gameObject.FindChild("title_box", false, true);
            _txt_tip1 = gameObject.FindChild<Text>("tip1", false, true);
            _txt_tip2 = gameObject.FindChild<Text>("tip2", false, true);

            AddLogo();
        }

        private void AddLogo()
        {
            var logo = gameObject.FindChild<RawImage>("logo", true, false);
            if (logo != null)
                logo.texture = Resources.Load("images/loading/logo", typeof(Texture2D)) as Texture2D;
        }

        public void Show(bool enabled)
        {
            // Only a change from hidden to shown, or shown to hidden, touches the subscription, so
            // calling Show(true) twice does not add OnUpdate to the event twice.
            bool was_visible = visible;
            visible = enabled;
            if (!was_visible && enabled)
                OnShow();
            else if (was_visible && !enabled)
                OnHide();

            if (gameObject != null)
                gameObject.SetActive(enabled);
        }

        void OnHide()
        {
            App.UpdateEvent -= OnUpdate;

        }

        void OnShow()
        {
            App.UpdateEvent += OnUpdate;

            UpdateUI();
            UpdateProg();
        }

        void OnUpdate()
        {
            // If the scene object has been destroyed, the handler unsubscribes itself instead of
            // touching its components.
            if (gameObject == null)
            {
                OnHide();
                return;
            }

            UpdateProg();
        }

        private void UpdateUI()
        {
            // While hidden nothing is drawn; OnShow calls this again so stored values appear then.
            if (!Visible)
                return;

            _txt_error.text = _error;

            // A null or empty title hides the whole title box rather than showing it with no text.
            if (string.IsNullOrEmpty(_title))
                _title_box.SetActive(false);
            else
            {
                _title_box.SetActive(true);
                _title_box.SetText("title", _title);
            }

            _txt_tip1.text = GetTip1();
            _txt_tip2.text = _tip2;
        }

        private void UpdateProg()
        {
            // With no progress source the slider is hidden and tip1 keeps whatever UpdateUI last
            // wrote.
            if (_prog_info == null)
                _prog_bar.SetActive(false);
            else
            {
                _prog_bar.SetActive(true);

                _prog_bar.value = IProgressHelper.GetRate(_prog_info);

                // Tip1 is rewritten every frame here so the formatted count follows progress
                // between text changes.
                _txt_tip1.text = GetTip1();
            }
        }

        string GetTip1()
        {
            string tip1 = _tip1;

            // For example, tip "Loading" with a formatter that returns "3/10" gives "Loading
            // 3/10"; without both a formatter and a progress source the tip is used unchanged.
            if (_prog_fmt != null && _prog_info != null)
                tip1 += " " + _prog_fmt(_prog_info.GetLoaded(), _prog_info.GetTotal());

            return tip1;
        }
    }
}
