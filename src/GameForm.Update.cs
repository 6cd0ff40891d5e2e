using kairo.common.util;
using kairo.common.cfg;
using kairo.unity.ui;
using kairo.unity.ui.control;
using kairo.unity.sound;
using kairo.unity.util;
using kairo.unity.form;
using kairo.unity.platform;
using UnityEngine;
using main;

namespace form
{
    public partial class GameForm : MyFormBase
    {
        //============================
        public override bool Update()
        {
            // DebugCode values mark the step reached this frame, so a crash report shows which
            // part of Update was running; keep them distinct when adding steps.
            DebugCode = 60000;
            base.Update();

            DebugCode = 61000;
            //体験版
            if (Config.TRIAL_VERSION)
            {
                if (apdat_.sysSave_.ints[MASK_DRAG_HORIZONTAL] != 1)
                {
                    apdat_.sysSave_.ints[MASK_DRAG_HORIZONTAL] = 1;
                }
            }

            DebugCode = 62000;
            // One game step per frame normally; two when save slot 1 is set to 1 and no form or
            // menu is open, which acts as fast-forward.
            int loop = 1; // フレームスキップ
            if (MyFormBase.ModeForm == 0 && MyFormBase.ModeMenu == 0 && apdat_.save_.ints[1] == 1)
            {
                loop = 2;
            }

            //キー
            if (Config.DEBUG && canvas_.CheckKeyState(16))
            {
                // Setting the previous form mode to -1 means the next comparison with the current
                // mode will not match, and the debug key then runs 60 steps, or 400 with the
                // second key held.
                MyFormBase.ModeFormZenkai = -1;
                loop = 60;
                if (canvas_.CheckKeyState(32))
                {
                    loop = 400;
                }
            }

            DebugCode = 63000;
            //タッチで使ったときのスキップ
            bool skip = touchSkip_;
            // The flag is cleared before it is used, so a touch skip only affects one frame and
            // always forces a single step, even over fast-forward or the debug multiplier.
            touchSkip_ = false;
            if (skip)
            {
                loop = 1;
            }

            DebugCode = 64000;
            for (int i = 0; i < loop; i++)
            {
                _update(i);
            }

            DebugCode = 65000;
            //ちゃんとマスクから戻ったとき
            if (MyFormBase.MainMode == 0 && MyFormBase.ModeForm == 0 && autoSave_)
            {
                DebugCode = 65100;
                apdat_.SaveGame(true);
                autoSave_ = false;
            }

            DebugCode = 66000;
            return true;
        }

        private bool _update(int frameCount)
        {
            DebugCode = 79000;
            //-----------------------------
            VIEW_W = GetGameWidth();
            VIEW_H = GetGameHeight() - VIEW_Y;

            //ダイアログ-----
            if (dialog_ != null)
            {
                // The dialog is dropped before its result is read back, so each answer is shown
                // only once; result 0 means yes and any other value means no.
                int result = dialog_.result_;
                dialog_ = null;
                if (result == 0)
                {
                    return Push(SubForm.MakeDialog(kairo.unity.util.Language.TranslateText("『はい』が選ばれました", true)));
                }
                else
                {
                    return Push(SubForm.MakeDialog(kairo.unity.util.Language.TranslateText("『いいえ』が選ばれました", true)));
                }
            }

            //システム
            apdat_.PlayBgm(MyFormBase.SoundBGM); //あくまで、演奏リストに入れるだけ

            // The modulo keeps the counter at or below int.MaxValue - 1 and wraps it to 0 there.
            frame_ = (frame_ + 1) % int.MaxValue;
            DebugCode = 80000;
            MainProcess(frameCount);

            DebugCode = 81000;
            SoftKeyChange();
            SetSoftLabel(MyFormBase.SoftLabelTemp1, MyFormBase.SoftLabelTemp2, null, null);
            canvas_.UpdateSoftLabel();

            DebugCode = 82000;
            if (MyFormBase.ModeForm != 0 || MyFormBase.ModeMenu != 0)
            {
                // The soft labels are blanked before the menu form is pushed, and this step
                // returns early so no further steps run on this frame.
                MyFormBase.SoftLabelTemp1 = " ";
                MyFormBase.SoftLabelTemp2 = " ";
                return Push(new SubForm(9));
            }

            DebugCode = 83000;
            return true;
        }

        // 描画処理
        public override void Draw(Graphics g)
        {
            base.Draw(g);

            //---------------------
            //縮小拡大
            VIEW_W = view_.GetGameWidth();
            VIEW_H = view_.GetGameHeight() - VIEW_Y;

            //---------------------
            int nextScale = main.AppData.Clamp(scale_, this.GetScaleMin(), this.GetScaleMax() + PINCH_SCALE_PADDING);
            if (nextScale != scale_)
            {
                SetScale(nextScale);
            }
            //---------
            _draw(g);
            //---------
            if (DM_On[1] == 1)
            {
                g.SetColor(0x1e, 0x1e, 255);
                g.DrawString("subWndX_ = " + subWndX_ + " dragDir_=" + dragDir_, 5, 53);
                g.DrawString("flgDrag_=" + flgDrag_, 5, 67);
                this._drawOrigin(g);
            }
            if (Config.DEBUG_CMD)
            {
                g.SetOrigin(GetGameWidth(), GetGameHeight());
                g.ClearClip();
                if (DM_On[1] == 1)
                {
                    g.SetColor(0x1e, 0x1e, 0xff);
                }
            }
        }

        public void ResetOffscreenImage()
        {
        }

        public void _drawOrigin(Graphics g)
        {
            g.SetColor(255, 255, 255);
            g.FillRect(0, 0, 12, 1);
            g.DrawString("0", 16, 0);
            g.FillRect(0, 240, 12, 1);
            g.DrawString("240", 16, 240);
            g.FillRect(0, GetGameHeight() - 1, 12, 1);
            g.DrawString("GetGameHeight()-1", 16, GetGameHeight(), 64);
            g.FillRect(GetGameWidth() - 12, GetGameHeight() - 1, 12, 1);
            g.DrawString("getGameHeight()-1", GetGameWidth(), GetGameHeight(), 68);

            g.SetColor(0, 0, 255);
            g.DrawString(scale_ + "%", GetGameWidth(), 36, 4);

            g.SetColor(0, 0, 255);
            g.DrawString("ｵﾌｽｸ " + MyFormBase.imgOff.GetWidth() + "," + MyFormBase.imgOff.GetHeight(), GetGameWidth(), 51, 4);
            g.DrawString("GetGameWidth() " + GetGameWidth() + "," + GetGameHeight(), GetGameWidth(), 81, 4);
            g.DrawString("VIEW_W, VIEW_H " + GameForm.VIEW_W + "," + GameForm.VIEW_H, GetGameWidth(), 96, 4);
        }
    }
}
