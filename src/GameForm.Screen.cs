/*
 * Draws one frame of the game screen from GameForm's shared fields. It registers the frame's touch
 * regions, scales the off-screen game image into the view, and draws the header with the studio
 * counter, funds and a year/month/week date. Depending on MainMode it then draws a fixed screening
 * screen (1) or the award ceremony (2), and in mode 0 a message stack and a bottom info panel
 * whose 45-pixel rows are picked per entry by InfoMode. Award balloons, the award fade, the info
 * tab and the parameter balloons all count inside the drawing code, so every call also steps those
 * animations by one tick. ModeFormZenkai and MainModeZenkai hold the modes from the previous call:
 * comparing them with the current modes drives the cache resets, and they are overwritten only at
 * the end of a call that completes its try block.
 */
using main;
using kairo.unity.ui;
using kairo.unity.util;
using kairo.unity.surface;

namespace form
{
    public partial class GameForm : MyFormBase
    {
        /// <summary>
        /// Draws and mutates state in the same pass, so calling it twice in one frame advances
        /// every countdown below twice.
        /// </summary>
        public void _draw(Graphics g)
        {
            // ゲームの描画
            Font font = g.GetFont();

            errorFunc_ = 5080;
            errorFunc_ = 5100;
            // After touch id 17 has been touched, its region grows to a 2000-by-2000 area that
            // starts 1000 pixels above and left of the origin and carries the extra flag, so the
            // drag keeps matching even outside the view.
            if (view_.CheckFirstTouch(17))
            {
                surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0,
                                    TouchOption.Drag(1, 1)
                                    .Flag(0x28));
            }
            else
            {
                // Until then, id 17 covers only the view from VIEW_Y down, 23 pixels taller than
                // VIEW_H.
                surface.GameView.AddTouch(g, 17, 0, VIEW_Y, VIEW_W, VIEW_H + 23, 0,
                                    TouchOption.Drag(1, 1));
            }

            if (MainMode == 0)
            {
                // Only in the normal mode is touch id 4 added; it starts 200 pixels above the
                // screen and reaches 47 pixels below its top.
                surface.GameView.AddTouch(g, 4, 0, -200, VIEW_W, 240 + 7, 22,
                                    TouchOption.Create(32)
                                    );
            }

            DebugObjectDraw = 0;
            DebugAlphaDraw = 0;

            int i, sy, j, c;
            string t;

            Graphics g2;
            g2 = g;

            // A pending off-screen request, or a switch to a different positive ModeForm, clears
            // the off-screen, refresh and map flags so that the next redraw starts from scratch.
            if (OffScreenMode == 1 || (ModeFormZenkai != ModeForm && ModeForm > 0))
            {
                OffScreenMode = 0;
                RefreshMode = 0;
                MapDrawFlag = 0;
            }
            // The map cache is also dropped when the camera has moved more than 20 pixels on
            // either axis since the stored position. For example, CameraZenkaiY 100 and CameraY 75
            // differ by 25 and clear MapDrawFlag. The stored camera values are not updated in this
            // method.
            if ((ModeFormZenkai != ModeForm || CameraZenkaiY - CameraY > 20 || CameraZenkaiY - CameraY < -20 || CameraZenkaiX - CameraX > 20 || CameraZenkaiX - CameraX < -20))
            {
                MapDrawFlag = 0;
            }
            // A MainMode change sets the previous form to -1, so for the rest of this call every
            // ModeFormZenkai != ModeForm test counts as a form change unless ModeForm itself is
            // -1.
            if (MainModeZenkai != MainMode)
            {
                ModeFormZenkai = -1;
            }

            // ==========
            // クリッピングの設定
            // ==========
            g2.SetClip(0, 0, DisplayX, DisplayY);
            g2.ClearClip();
            // The whole off-screen game image is stretched into the view rectangle that starts 24
            // pixels down, under the header strip.
            g2.DrawScaledImage(offGameScreen_.Image, 0, 24, VIEW_W, VIEW_H, 0, 0, GetGameWidth(), GetGameHeight());
            g2.ClearClip();

            if (ModeFormZenkai != ModeForm)
            {
                // On a form change every RefreshEvent slot gets a sentinel, so any value later
                // compared against it counts as changed.
                for (i = 0; i < RefreshEvent.Length; i++)
                {
                    RefreshEvent[i] = -999999;
                }
            }
            // Header background, DisplayX wide and VIEW_Y tall, copied from the top-left of the
            // interface sheet.
            g2.DrawImage(imgInterface[0], 0, 0, 0, 0, DisplayX, VIEW_Y);

            // The year shown is TimeDay / 48 + 1. With two or more digits, the 58-pixel slice is
            // copied again at x 68, and at x 78 for three or more, to lengthen the header behind
            // the wider number.
            if ((TimeDay / 48 + 1) >= 10) {
                g2.DrawImage(imgInterface[0], 68, 0, 58, 0, 58, VIEW_Y);
            }
            if ((TimeDay / 48 + 1) >= 100) {
                g2.DrawImage(imgInterface[0], 78, 0, 58, 0, 58, VIEW_Y);
            }
            // The season icon is an 18-pixel cell picked by GameSeason, starting at x 145 in
            // imgMain.
            g2.DrawImage(imgMain, 1, 3, 145 + 18*GameSeason, 0, 18, 18);
            g2.DrawImage(imgInterface[0], VIEW_W - 54, 24, 160, 120, 54, 22);
            
            int t2;
            // Bounce table: the offset rises to 3 pixels and falls back to 0 over eight steps, and
            // any index past the end is clamped to the last entry, which is 0.
            int[] se = { 0, 1, 2, 3, 3, 2, 1, 0 };
            t2 = 0;
            if (StudioMovePoint > 0)
            {
                // Each digit reads the bounce table at its own phase: the hundreds digit lags the
                // ones digit by 2 steps and the tens digit by 1, so the bounce ripples from right
                // to left. For example, StudioMovePoint 3 raises the hundreds digit 1 pixel, the
                // tens 2 and the ones 3.
                c = StudioMovePoint - 2;
                if (c < 0) { c = 0; }
                if (c >= se.Length - 1)
                {
                    c = se.Length - 1;
                }
                t2 = se[c];
            }
            if (StudioData >= 100)
            {
                // The digits sit 8 pixels apart, right-aligned at VIEW_W - 8. The hundreds and
                // tens digits are drawn only when StudioData reaches 100 or 10, so no leading
                // zeros appear.
                DrawYen(g2, VIEW_W - 240 + 232 - 16, 30 - t2, (StudioData / 100) % 10, 0, 1);
            }

            t2 = 0;
            if (StudioMovePoint > 0)
            {
                c = StudioMovePoint - 1;
                if (c < 0) { c = 0; }
                if (c >= se.Length - 1)
                {
                    c = se.Length - 1;
                }
                t2 = se[c];
            }
            if (StudioData >= 10) {
                DrawYen(g2, VIEW_W - 240 + 232 - 8, 30 - t2, (StudioData / 10) % 10, 0, 1);
            }

            t2 = 0;
            if (StudioMovePoint > 0)
            {
                c = StudioMovePoint;
                if (c < 0) { c = 0; }
                if (c >= se.Length - 1)
                {
                    c = se.Length - 1;
                }
                t2 = se[c];
            }
            // The ones digit is always drawn, so a StudioData of 0 still shows one 0.
            DrawYen(g2, VIEW_W - 240 + 232, 30 - t2, (StudioData) % 10, 0, 1);
            
            // Records the funds just drawn in slot 0, overwriting the sentinel that a form change
            // wrote.
            RefreshEvent[0] = Shikin;
            g2.SetOrigin(0,0);
            g2.DrawScaledImage(imgInterface[0], 130, 0, VIEW_W - 130, 24, 130, 0, 110, VIEW_Y);
            if (MainMode == 0)
            {
                // The funds text is drawn eight times in blue, offset one pixel in each direction,
                // and then once in white at the centre, which gives a one-pixel outline.
                t = YEN(Shikin, true);
                i = VIEW_W - 12;
                sy = 6;
                g2.SetColor(0, 85, 172);
                g2.DrawString(t, i + 1, sy + 0, 4);
                g2.DrawString(t, i - 1, sy + 0, 4);
                g2.DrawString(t, i + 0, sy + 1, 4);
                g2.DrawString(t, i + 0, sy - 1, 4);
                g2.DrawString(t, i + 1, sy + 1, 4);
                g2.DrawString(t, i - 1, sy + 1, 4);
                g2.DrawString(t, i - 1, sy - 1, 4);
                g2.DrawString(t, i + 1, sy - 1, 4);
                g2.SetColor(255, 255, 255);
                g2.DrawString(t, i + 0, sy + 0, 4);
            }
            i = 27;
            sy = 6;
            // The date comes from TimeDay, with 48 units per year, 4 per month and 4 weeks to a
            // month. For example, TimeDay 53 gives year 2, month (13 % 12) + 1 = 2 and week 53 % 4
            // + 1 = 2.
            c = TimeDay / 48 + 1;
            // The year digits run left to right from x 27, and each drawn digit moves i on by 8.
            // Leading digits are skipped below 1000, 100 and 10.
            if (c >= 1000)
            {
                g2.DrawImage(imgNum[1], i, sy, 8 * ((c / 1000) % 10), 0, 8, 12);
                i += 8;
            }
            if (c >= 100)
            {
                g2.DrawImage(imgNum[1], i, sy, 8 * ((c / 100) % 10), 0, 8, 12);
                i += 8;
            }
            if (c >= 10)
            {
                g2.DrawImage(imgNum[1], i, sy, 8 * ((c / 10) % 10), 0, 8, 12);
                i += 8;
            }
            g2.DrawImage(imgNum[1], i, sy, 8 * ((c) % 10), 0, 8, 12);
            i += 8;
            // After each number, a suffix glyph from x 80, 92 or 103 of the same sheet is drawn,
            // and i moves on by 14.
            g2.DrawImage(imgNum[1], i + 1, sy, 80, 0, 11, 12);
            i += 14;
            c = (TimeDay / 4) % 12 + 1;
            if (c >= 10)
            {
                g2.DrawImage(imgNum[1], i, sy, 8 * ((c / 10) % 10), 0, 8, 12);
                i += 8;
            }
            g2.DrawImage(imgNum[1], i, sy, 8 * ((c) % 10), 0, 8, 12);
            i += 8;
            g2.DrawImage(imgNum[1], i+1, sy, 92, 0, 11, 12);
            i += 14;
            c = (TimeDay % 4) + 1;
            g2.DrawImage(imgNum[1], i, sy, 8 * ((c) % 10), 0, 8, 12);
            i += 8;
            g2.DrawImage(imgNum[1], i+1, sy, 103, 0, 11, 12);
            i += 14;
            // The time-of-day marker moves 12 pixels down across one day: TimeHour * 12 /
            // TimeDayWidth, so half way through the day it sits 6 pixels lower, minus the fixed 2.
            g2.DrawImage(imgInterface[0], i+1, sy + (TimeHour * 12 / TimeDayWidth) - 2, 0, 102, 6, 5);

            int headerOn = 1;
            if (MainMode == 0 || MainMode == 2)
            {
                if (ModeForm == 0 || ModeFormZenkai != ModeForm || ModeForm == 2 || ModeForm == 5 || ModeForm == 7 || ModeForm == 9 || ModeForm == 50)
                {
                    headerOn = 1;
                }
            }

            // Mode 1 is a fixed screen: a blue fill, an event picture, a white box, and four rows
            // that each pair balloon frame 15 to 18 with the number 18.
            if (MainMode == 1)
            {
                g2.SetColor(20, 51, 155);
                g2.FillRect(0, 0, 240, 240);
                g2.DrawImage(imgEvent[0], 0, 10, 0, 0, 240, 155);
                g2.SetColor(255, 255, 255);
                g2.FillRect(10, 170, 220, 64);
                g2.SetColor(255, 255, 255);
                g2.DrawString(kairo.unity.util.Language.TranslateText("ハム姫の大冒険２ 近所で試写会", true), 120, 8, 2);
                g2.DrawString(kairo.unity.util.Language.TranslateText("入場者　503,029人", true), 120, 152, 2);
                for (i = 0; i < 4; i++)
                {
                    int fukiIdx = 15 + i;
                    g2.DrawImage(imgFuki, 30, 180 + 14 * i, FukiCX[fukiIdx], FukiCY[fukiIdx], FukiWX[fukiIdx], 10);
                    DrawYen(g2, 100, 180 + 14 * i, 18, 0, 1);
                }
            }

            int bright;
            // Mode 2 is the award ceremony. A single source pixel is stretched over the whole game
            // area as the backdrop, and the origin then centres a 240-by-240 stage. For example, a
            // game width of 320 gives an origin x of 40.
            if (MainMode == 2)
            {
                surface.GameView.AddTouch(2);
                g2.DrawScaledImage(apdat_.resOther_.img[7], 0, 0, view_.GetGameWidth(), view_.GetGameHeight(), 0, 0, 1, 1);
                g2.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
                g2.DrawImage(imgEvent[0], 0, 0, 0, 0, 240, 240);
                g2.SetColor(30, 30, 30);
                if (AwardMode == 0)
                {
                    g2.DrawString(LT("第<0>回　アニメデミー賞", TimeDay / 48 + 1), 120, 4, 2);
                }
                // The text fades in from brightness 80 by 25 per FormTime and is capped at 255.
                // FormTime 7 reaches exactly 255 and leaves AwardNextOn at 0; from FormTime 8 on,
                // the cap sets AwardNextOn to 1.
                bright = 80 + FormTime * 25;
                if (bright > 255)
                {
                    bright = 255;
                    AwardNextOn = 1;
                }
                else
                {
                    AwardNextOn = 0;
                }
                g2.SetColor(bright, bright, bright);
                // isSideScale is recomputed only further down in this call, so here it still holds
                // the value from the previous call.
                if (isSideScale)
                {
                    PushFontSize(g2, 10);
                }
                g2.DrawString(AwardText, 120, 206, 2);
                PushFontSize(g2, 12);
                g2.SetColor(bright, bright, bright);
                // Once the fade is done, the next arrow blinks: on for 8 KeyAnimeT ticks, off for
                // 8.
                if (AwardNextOn == 1 && KeyAnimeT / 8 % 2 == 0)
                {
                    g2.DrawImage(imgMain, 210, 229, 91, 3, 8, 5);
                }
                // Each of the three speech balloons is shown while its timer is positive, and the
                // timer is counted down by this drawing code, one tick per call.
                if (AwardFukiTime[0] > 0)
                {
                    AwardFukiTime[0]--;
                    DrawFuki2(g2, 58, 126, AwardFukiIndex[0]);
                }
                if (AwardFukiTime[1] > 0)
                {
                    AwardFukiTime[1]--;
                    DrawFuki2(g2, 166, 124, AwardFukiIndex[1]);
                }
                if (AwardFukiTime[2] > 0)
                {
                    AwardFukiTime[2]--;
                    DrawFuki2(g2, 100, 148, AwardFukiIndex[2]);
                }
                g2.SetColor(60, 60, 60);
                if (AwardPanelMode >= 1)
                {
                    g2.SetColor(30, 30, 30);
                    // Panel mode 1 and up show the trophy name, flanked by the same 16-pixel
                    // trophy icon on both sides.
                    g2.DrawString(TorofiName[AwardTorofiIndex], 120, 46, 2);
                    g2.DrawImage(imgDataIcon, 66, 42, 16 * AwardTorofiIndex, 18, 16, 16);
                    g2.DrawImage(imgDataIcon, 158, 42, 16 * AwardTorofiIndex, 18, 16, 16);
                }
                // Panel mode 2 is the roulette. Every fourth FormTime a new random candidate index
                // is drawn from AwardOtherMax, and the name at that index is shown. Japanese text
                // is drawn centred; other languages go through TextLayout in a 125-pixel box.
                if (AwardPanelMode == 2)
                {
                    if (FormTime % 4 == 0)
                    {
                        AwardRndIndex = Rndm(AwardOtherMax);
                    }
                    if (Jp())
                    {
                        g2.SetColor(80, 80, 80);
                        g2.DrawString(AwardOtherName[AwardRndIndex], 120, 72, 2);
                    }
                    else
                    {
                        TextLayout.Draw(g2, AwardOtherName[AwardRndIndex], 58, 72, 125, 12, Graphics.GetColorOfRGB(80, 80, 80), 4, 34);
                    }
                }
                if (AwardPanelMode >= 3)
                {
                    AwardPanelTime++;
                    // From panel mode 3 the winner's name fades from white down by 20 per call,
                    // and AwardPanelTime advances here. It stops at 30; for example,
                    // AwardPanelTime 5 gives 155, and 12 or more gives the floor of 30.
                    bright = 255 - AwardPanelTime * 20;
                    if (bright < 30)
                    {
                        bright = 30;
                    }
                    g2.SetColor(bright, bright, bright);
                    // A non-negative entry indexes WorkName. A negative entry encodes an
                    // AwardOtherName index as -value - 1, so -1 gives 0 and -3 gives 2.
                    if (AwardZyusyoWork[AwardTorofiIndex] >= 0)
                    {
                        if (Jp())
                        {
                            g2.DrawString(WorkName[AwardZyusyoWork[AwardTorofiIndex]], 120, 72, 34);
                        }
                        else
                        {
                            TextLayout.Draw(g2, WorkName[AwardZyusyoWork[AwardTorofiIndex]], 58, 72, 125, 12, Graphics.GetColorOfRGB(bright, bright, bright), 4, 34);
                        }
                    }
                    else
                    {
                        c = -AwardZyusyoWork[AwardTorofiIndex] - 1;
                        g2.DrawString(AwardOtherName[c], 120, 72, 2);
                    }
                }
                // Resets the origin so the later drawing is not offset by the centred stage.
                g2.SetOrigin(0, 0);
            }

            // Messages appear only on the plain field screen, clipped to the area under the
            // header.
            if (MainMode == 0 && ModeForm == 0 && ModeMenu == 0)
            {
                g2.SetClip(0, 24, 240, 216);
                int msgY = 26;
                // Rows stack 21 pixels apart. The loop stops at the first inactive entry, so
                // active messages must fill the array from index 0 without gaps.
                for (i = 0; i < MessageTime.Length; i++)
                {
                    // An entry shows only while its timer is positive and has moved below its
                    // maximum, so an entry on its very first tick is not yet drawn.
                    if (MessageTime[i] > 0 && MessageMaxTime[i] - MessageTime[i] > 0)
                    {
                        // In its last 21 ticks, entry 0 slides up, and msgY is shared, so every
                        // row moves with it. For example, MessageTime 11 gives msgY 16, 10 pixels
                        // above the resting 26.
                        if (i == 0 && MessageTime[i] < 21)
                        {
                            msgY = 26 - (21 - MessageTime[i]);
                        }
                        t = MessageText[i];
                        // The box is the text width plus 10, plus 16 more when the entry has an
                        // icon. The left part of the box image is cut to that width, and a 2-pixel
                        // end cap from x 238 closes it.
                        int msgWidth = font.StringWidth(t) + 8 + 2;
                        if (MessageIcon[i] > 0)
                        {
                            msgWidth += 16;
                        }
                        g2.DrawImage(imgInterface[20], 4, msgY + 21 * i, 0, 0, msgWidth, 22);
                        g2.DrawImage(imgInterface[20], 4 + msgWidth, msgY + 21 * i, 238, 0, 2, 22);
                        g2.SetColor(96, 85, 71);
                        g2.DrawString(LF("10,,+2"), t, 10, msgY + 21 * i + 16 - 12);
                    }
                    else
                    {
                        break;
                    }
                }
                g2.ClearClip();
            }

            // The bottom info panel uses a 240-high coordinate box anchored to the bottom of the
            // game area and inset by the side soft-key width. scale stretches x positions laid out
            // for 240 pixels to the width in between; y positions are not scaled. For example, a
            // width of 300 with 10-pixel sides gives 280 / 240, about 1.17.
            int sideSoftWidth = view_.GetSideSoftWidth();
            int clipWidth = AppData.ClampMin(view_.GetGameWidth(), 240 + sideSoftWidth * 2);
            float scale = (view_.GetGameWidth() - sideSoftWidth * 2) / 240f;
            g2.SetOrigin(sideSoftWidth, view_.GetGameHeight() - 240);
            int rowY = 240;
            // rowY is the panel's top edge, and InfoY raises it.
            rowY -= InfoY;
            int infoWidth = view_.GetGameWidth() - sideSoftWidth * 2;
            int localX = 0;
            int localY = 42;
            sideRatio = (view_.GetGameWidth() - view_.GetSideSoftWidth() * 2) / 240f;
            // In pad mode 2, when the space between the side keys is narrower than 240, the panel
            // is drawn through a scale matrix at 240 pixels wide. The push here and the local
            // coordinates begun here are undone in the finally block.
            isSideScale = pad_.GetMode() == 2 && sideRatio < 1f;
            if (isSideScale)
            {
                scale = (view_.GetGameWidth() - sideSoftWidth * 2) / (DisplayX / 2);
                g.PushMatrix(kairo.unity.ui.Matrix.Scale(sideRatio, sideRatio, 0f, 0f));
                g.BeginLocalCoordination(ref localX, ref localY);
                infoWidth = 240;
            }

            try
            {
                if (MainMode == 0)
                {
                    // Header bar, touch id 30. While it is being touched, the lower 45-pixel half
                    // of the image is used as the pressed look.
                    if (ModeForm == 0 || ModeFormZenkai != ModeForm || headerOn == 1)
                    {
                        surface.GameView.AddTouch(g, 30, 0, rowY, infoWidth, 45, 0);
                        if (touchPanel_.CheckFirstTouch(30))
                        {
                            g.DrawScaledImage(imgInterface[7], 0, rowY, infoWidth, 45, 0, 45, 240, 45);
                        }
                        else
                        {
                            g.DrawScaledImage(imgInterface[7], 0, rowY, infoWidth, 45, 0, 0, 240, 45);
                        }
                    }

                    // The popup rises 3 pixels per InfoPopTime tick, up to 21, and is clipped to
                    // the band from 174 to 195, so it appears to come up from behind the bar. For
                    // example, InfoPopTime 4 puts its top at 183. The timer is not changed here.
                    if (InfoPopTime > 0 && ModeForm == 0)
                    {
                        g.SetClip(0, 174, clipWidth, 21);

                        i = InfoPopTime * 3;
                        if (i > 21) { i = 21; }
                        j = 195 - i;
                        // The box width is the text width plus 12 plus 10,
                        // right-aligned 2 pixels in from infoWidth so that the end cap fits.
                        g2.DrawImage(imgInterface[20], infoWidth - (font.StringWidth(LF("10,,"), InfoPopText) + 12 + 10) - 2, j, 0, 0, font.StringWidth(LF("10,,"), InfoPopText) + 12 + 10, 21);
                        g2.DrawImage(imgInterface[20], infoWidth - 2, j, 238, 0, 2, 21);
                        g2.DrawImage(imgInterface[0], infoWidth - (font.StringWidth(LF("10,,"), InfoPopText) + 12 + 10) - 6, j + 2, 85, 109, 19, 18);
                        g2.SetColor(96, 85, 71);
                        g2.DrawString(LF("10,+1,+2"), InfoPopText, infoWidth - 6, j + 21 - 4 - 12, 4);

                        g.ClearClip();
                    }

                    // Form 50 shows the selected resident: skill name and level, the name with a
                    // light copy one pixel below as a shadow, a divider at x 120, and four
                    // parameter icons with their current values.
                    if (ModeForm == 50)
                    {
                        g2.SetColor(30, 30, 30);
                        g2.DrawString(SkillName[(int)ZyuminSkillIndex[ZyuminIndex]], 26 * scale, rowY + 19 + 18 - 12);
                        DrawYen(g2, (int)(111 * scale), rowY + 19 + 18 - 11, (int)ZyuminSkillLevel[ZyuminIndex][(int)ZyuminSkillIndex[ZyuminIndex]], 0, 1);
                        g2.DrawImage(imgMain, 82 * scale, rowY + 19 + 18 - 10, 108, 16, 14, 10);
                        g2.SetColor(204, 221, 247);
                        g2.DrawString(ZyuminName[ZyuminIndex] + "", 26 * scale, rowY + 19 + 1 - 12);
                        g2.SetColor(12, 69, 251);
                        g2.DrawString(ZyuminName[ZyuminIndex] + "", 26 * scale, rowY + 19 - 12);
                        g2.SetColor(30, 30, 30);
                        g2.FillRect(120 * scale, rowY + 8, 1, 30);
                        for(i = 0; i < 4; i++)
                        {
                            g2.DrawImage(imgDataIcon, (134 + 26 * i) * scale, rowY + 19 - 12, 17 * i, 34, 17, 17);
                            DrawYen(g2, (int)((134 + 26 * i + 16) * scale), rowY + 19 + 18 - 11, ZyuminParaNow_(ZyuminIndex, i), 0, 1);
                        }
                    } else {
                        // The tab grows upward from y 195 to at most 9 pixels as InfoKuwasikuTime
                        // runs, and the timer is decremented after its height is taken. For
                        // example, 5 draws a 5-pixel tab from y 190.
                        i = -InfoKuwasikuTime;
                        if (i < -9) { i = -9; }
                        if (InfoKuwasikuTime > 0) { InfoKuwasikuTime--; }
                        if (-i > 0)
                        {
                            g2.DrawImage(imgInterface[0], 189 * scale, 195 + i, 52, 99, 51, -i);
                        }
                        // Rows are clipped to the 41-pixel band under the bar, and the scroll bar
                        // shows InfoIndex out of InfoListMax.
                        g.SetClip(0, 197, clipWidth, 41);
                        DrawScrollBarY(g, (int)(234 * scale), 198, 40, 1, InfoIndex, InfoListMax);
                        for (j = 0; j < InfoListMax; j++) {
                            // Row j sits (j - InfoIndex) * 45 below 195, so only the current row
                            // falls inside the clip. While moving, the offset runs from a full 45
                            // at InfoMoveTime 1 to 0 at 6: upward when InfoUpDown is 0, downward
                            // otherwise.
                            rowY = 195 + j * 45 - InfoIndex * 45;
                            if (InfoMoveTime > 0) {
                                if (InfoUpDown == 0) {
                                    rowY -= 45;
                                    rowY += 45 * (InfoMoveTime - 1) / 5;
                                }
                                else {
                                    rowY += 45;
                                    rowY -= 45 * (InfoMoveTime - 1) / 5;
                                }
                            }

                            if (InfoMode[j] == 0)
                            {
                                g2.SetColor(30, 60, 255);
                                g2.DrawString(kairo.unity.util.Language.TranslateText("年間利益", true), 8 * scale, rowY + 45 - 37 + 11 - 12);
                                i = 0;
                                // Profit is the sum over all SyusiList entries of the first income
                                // value minus the first expense value. It is drawn in red when
                                // negative.
                                for (c = 0; c < SyusiList.Length; c++) {
                                    i += SyusiList[c][0][0];
                                    i -= SyusiList[c][1][0];
                                }
                                if (i >= 0) {
                                    g2.SetColor(30, 30, 30);
                                }
                                else {
                                    g2.SetColor(255, 30, 30);
                                }
                                g2.DrawString(YEN("万", i, true), 110 * scale, rowY + 45 - 37 + 11 - 12, 4);
                                g2.SetColor(30, 30, 30);
                            }
                            else if (InfoMode[j] == 1) {
                                g2.DrawImage(imgInterface[0], 3 * scale, rowY - 195 + 198, 0, 114, 40, 40);
                                g2.DrawImage(imgInterface[0], 6 * scale, rowY - 195 + 229, 17, 99, 33, 9);
                                // The progress gauge has 16 two-pixel strips stacked upward. For
                                // example, AnimeDevNow 30 of AnimeDevMax 120 lights 4 strips.
                                i = AnimeDevNow * 16 / AnimeDevMax;
                                for (c = 0; c < i; c++) {
                                    g2.DrawImage(imgInterface[0], 6 * scale, rowY - 195 + 229 + 2 - c * 2, 17, 109, 33, 3);
                                }
                                g2.DrawImage(imgInterface[0], 10 * scale, rowY - 195 + 198 + 1, 7, 115, 25, 14);
                                if (AnimeDevMode <= 2)
                                {
                                    // Up to AnimeDevMode 2 a percentage is shown: 100 uses its own
                                    // glyphs, and below that the tens digit is dropped under 10.
                                    // Later modes show a fixed label whose source area depends on
                                    // the language.
                                    i = AnimeDevNow * 100 / AnimeDevMax;
                                    if (i >= 100)
                                    {
                                        g2.DrawImage(imgNum[4], 29 * scale, rowY - 195 + 217, 126, 0, 9, 12);
                                        g2.DrawImage(imgNum[4], 10 * scale, rowY - 195 + 216, 100, 0, 17, 12);
                                    }
                                    else
                                    {
                                        g2.DrawImage(imgNum[4], 29 * scale, rowY - 195 + 217, 117, 0, 9, 12);
                                        if (i >= 10) {
                                            g2.DrawImage(imgNum[4], 8 * scale, rowY - 195 + 216, 10 * ((i / 10) % 10), 0, 10, 12);
                                        }
                                        g2.DrawImage(imgNum[4], 18 * scale, rowY - 195 + 216, 10 * ((i) % 10), 0, 10, 12);
                                    }
                                }
                                else
                                {
                                    g2.DrawImage(imgInterface[0], 7 * scale, rowY - 195 + 218, 118, Jp() ? 178 : 192, Jp() ? 30 : 31, 12);
                                }
                                // Ten-step bounce table for the parameter digits, peaking at 4
                                // pixels; like the header, the digits are staggered by one step
                                // each.
                                int[] se2 = { 0, 1, 2, 3, 4, 4, 3, 2, 1, 0 };
                                for (i = 0; i < 5; i++)
                                {
                                    if (AnimeDevFirePara[i] == 1)
                                    {
                                        // The fire overlay alternates between two 32-pixel frames
                                        // every 4 KeyAnimeT ticks.
                                        g.DrawImage(imgInterface[0],
                                            (51 + 45 * i - 45 * (i / 4) + 13) * scale,
                                            (rowY + 6 + 19 * (i / 4)) - 4,
                                            160 + 32 * ((KeyAnimeT / 4) % 2), 143,
                                            32, 23);
                                    }
                                    // The i / 4 term is 1 only for the fifth parameter. That pulls
                                    // it back 45 pixels onto the fourth one's x (186 for both) and
                                    // puts it 19 pixels lower. It also selects a different digit
                                    // row in imgNum[3].
                                    g2.DrawImage(imgDataIcon2, (51 + 45 * i - 45 * (i / 4) - 1) * scale, rowY + 6 + 19 * (i / 4) - 1, 0 + 21 * i, 0, 21, 17);
                                    int para = AnimeDevPara[i];
                                    int drawOS = 0;
                                    // A three-digit value shifts all its digits 6 pixels right to
                                    // stay inside the slot.
                                    if (para >= 100)
                                    {
                                        drawOS = 6;
                                    }

                                    t2 = 0;
                                    if (AnimeDevMovePara[i] > 0)
                                    {
                                        c = AnimeDevMovePara[i] - 2;
                                        if (c < 0) { c = 0; }
                                        if (c >= se2.Length - 1)
                                        {
                                            c = se2.Length - 1;
                                        }
                                        t2 = se2[c];
                                    }
                                    if (para >= 100)
                                    {
                                        g2.DrawImage(imgNum[3], (89 + 45 * i - 45 * (i / 4) - 30 + drawOS) * scale, rowY + 8 - t2 + 19 * (i / 4), 80 + (para / 100) % 10 * 10, (1 + i / 4) * 12, 10, 12);
                                    }

                                    t2 = 0;
                                    if (AnimeDevMovePara[i] > 0)
                                    {
                                        c = AnimeDevMovePara[i] - 1;
                                        if (c < 0) { c = 0; }
                                        if (c >= se2.Length - 1)
                                        {
                                            c = se2.Length - 1;
                                        }
                                        t2 = se2[c];
                                    }
                                    if (para >= 10)
                                    {
                                        g2.DrawImage(imgNum[3], (89 + 45 * i - 45 * (i / 4) - 20 + drawOS) * scale, rowY + 8 - t2 + 19 * (i / 4), 80 + (para / 10) % 10 * 10, (1 + i / 4) * 12, 10, 12);
                                    }

                                    t2 = 0;
                                    if (AnimeDevMovePara[i] > 0)
                                    {
                                        c = AnimeDevMovePara[i];
                                        if (c < 0) { c = 0; }
                                        if (c >= se2.Length - 1)
                                        {
                                            c = se2.Length - 1;
                                        }
                                        t2 = se2[c];
                                    }
                                    g2.DrawImage(imgNum[3], (89 + 45 * i - 45 * (i / 4) - 10 + drawOS) * scale, rowY + 8 - t2 + 19 * (i / 4), 80 + (para) % 10 * 10, (1 + i / 4) * 12, 10, 12);
                                }
                                g2.DrawImage(imgInterface[0], 52 * scale, rowY + 45 - 37 + 12 + 18 - 12, 215, 113, 25, 14);
                                // After the loop i is 5, so 18 * (i / 4) adds 18 to the y of both
                                // the popularity and buzz numbers.
                                DrawYen(g2, (int)(106 * scale), rowY + 10 + 18 * (i / 4), AnimeDevNinki, 0, 1);
                                g2.DrawImage(imgInterface[0], 118 * scale, rowY + 45 - 37 + 12 + 18 - 12, 215, 128, 25, 14);
                                DrawYen(g2, (int)(172 * scale), rowY + 10 + 18 * (i / 4), AnimeDevWadai, 0, 1);

                            }
                            else if (InfoMode[j] == 2) {
                                // Sales row for work InfoData[j], with eight weekly bars over a
                                // chart image.
                                g2.DrawScaledImage(imgInterface[13], 147 * scale, rowY - 195 + 197, 82 * scale, 26, 0, 0, 82, 26);
                                int wb_max = 0;
                                int wb_max2 = 0;
                                int wb_max3 = 0;
                                for (i = 0; i < 8; i++) {
                                    // wb_max2 is the highest weekly rate, which scales the trend
                                    // line so its peak reaches 16 pixels; the bars use the snapped
                                    // wb_max3.
                                    if (wb_max < WorkHanbaiBackNinzu[InfoData[j]][i]) wb_max = WorkHanbaiBackNinzu[InfoData[j]][i];
                                    if (wb_max2 < WorkHanbaiBackPer[InfoData[j]][i]) wb_max2 = WorkHanbaiBackPer[InfoData[j]][i];
                                }
                                // The chart's vertical scale snaps to 3000, 5000, 10000 or 15000
                                // and only above that uses the peak itself. For example, a peak of
                                // 2800 scales against 3000, so 1500 fills half of the 24-pixel chart.
                                if (wb_max < 3000) wb_max3 = 3000; else if (wb_max < 5000) wb_max3 = 5000; else if (wb_max < 10000) wb_max3 = 10000; else if (wb_max < 15000) wb_max3 = 15000; else wb_max3 = wb_max;
                                for (i = 0; i < 8; i++) {
                                    // A bar is count * 24 / wb_max3 pixels tall, rising from the
                                    // chart bottom. The current week, WorkHanbaiWeek - 1, takes
                                    // its colour from x 127 instead of 121.
                                    c = WorkHanbaiBackNinzu[InfoData[j]][i] * 24 / wb_max3;
                                    if (WorkHanbaiWeek[InfoData[j]] - 1 == i) {
                                        c = WorkHanbaiBackNinzu[InfoData[j]][i] * 24 / wb_max3;
                                        g2.DrawImage(imgInterface[13], (154 + 9 * i) * scale, rowY - 195 + 197 + 1 + 24 - c, 127, 1, 6, c);
                                    } else {
                                        c = WorkHanbaiBackNinzu[InfoData[j]][i] * 24 / wb_max3;
                                        g2.DrawImage(imgInterface[13], (154 + 9 * i) * scale, rowY - 195 + 197 + 1 + 24 - c, 121, 1, 6, c);
                                    }
                                }
                                for (i = 0; i < 8; i++) {
                                    g2.SetColor(0, 0, 255);
                                    // Line segments join consecutive past weeks only, from week
                                    // index 1 up to two before the current week.
                                    if (i < WorkHanbaiWeek[InfoData[j]] - 1 && i > 0) {
                                        c = WorkHanbaiBackPer[InfoData[j]][i - 1] * 16 / wb_max2;
                                        t2 = WorkHanbaiBackPer[InfoData[j]][i] * 16 / wb_max2;
                                        g2.DrawLine((156 + 9 * (i - 1)) * scale, rowY - 195 + 198 + 24 - c, (158 + 9 * (i - 1) + 8) * scale, rowY - 195 + 198 + 24 - t2, 2);
                                    }
                                }
                                // The clip is lifted so event markers can rise above the row band,
                                // and it is restored at the next SetClip.
                                g.ClearClip();

                                for (i = 0; i < 8; i++) {
                                    if (WorkHanbaiBombMode[InfoData[j]][i] > 0) {
                                        c = -1;
                                        if (WorkHanbaiWeek[InfoData[j]] - 1 == i) {
                                            // A marker on the current week animates in 4-tick
                                            // stages from (BombTime - 5) / 4. For example,
                                            // BombTime 13 gives stage 2. C# division truncates
                                            // toward zero, so BombTime 2 to 8 give stage 0 and
                                            // BombTime 1 gives -1, which draws nothing. Future
                                            // weeks show stage 0, and past weeks stay at -1 and
                                            // are skipped.
                                            c = (WorkHanbaiBombTime[InfoData[j]] - 5) / 4;
                                        }
                                        else if (WorkHanbaiWeek[InfoData[j]] - 1 < i) {
                                            c = 0;
                                        }
                                        t2 = 154 + 9 * i - 2;
                                        if (c == 0) {
                                            g2.DrawImage(imgInterface[0], t2 * scale, rowY - 195 + 197 + 1 + 16, 0, 194, 13, 8);
                                        }
                                        else if (c >= 1 && c <= 6) {
                                            g2.DrawImage(imgInterface[0], t2 * scale, rowY - 195 + 197 + 1 + 16, 0, 202, 13, 8);
                                            if (c == 1) {
                                                g2.DrawImage(imgInterface[0],
                                                    (t2 - 2) * scale, rowY - 195 + 197 + 1 + 16 - 2,
                                                    0, 189, 13, 5);
                                            }
                                            if (c == 2) {
                                                g2.DrawImage(imgInterface[0],
                                                    (t2 - 8) * scale, rowY - 195 + 197 + 1 + 16 - 11,
                                                    0, 175, 25, 14);
                                            }
                                            if (c == 3) {
                                                g2.DrawImage(imgInterface[0],
                                                    (t2 - 9) * scale, rowY - 195 + 197 + 1 + 16 - 16,
                                                    0, 159, 26, 16);
                                            }
                                            if (c == 4) {
                                                g2.DrawImage(imgInterface[0],
                                                    (t2 - 14) * scale, rowY - 195 + 197 + 1 + 16 - 18,
                                                    0, 154, 39, 5);
                                            }
                                        }
                                    }
                                }
                                g.SetClip(0, 197, clipWidth, 42);
                                g2.DrawImage(imgInterface[2], 8 * scale, rowY + 6, 32, 0, 32, 32);
                                // The title is drawn in light blue one pixel right, then in blue,
                                // as a shadow. In other languages TextLayout fits it into 105
                                // pixels.
                                if (Jp()) {
                                    g2.SetColor(204, 221, 247);
                                    g2.DrawString(WorkName[InfoData[j]], 49 * scale, rowY + 45 - 37 + 12 - 12);
                                    g2.SetColor(12, 69, 251);
                                    g2.DrawString(WorkName[InfoData[j]], 48 * scale, rowY + 45 - 37 + 12 - 12);
                                }
                                else {
                                    TextLayout.Draw(g, WorkName[InfoData[j]], 44 * scale, rowY + 45 - 37 + 12 - 12, 105, 12, Graphics.GetColorOfRGB(204, 221, 247), 4, 1);
                                    TextLayout.Draw(g, WorkName[InfoData[j]], 43 * scale, rowY + 45 - 37 + 12 - 12, 105, 12, Graphics.GetColorOfRGB(12, 69, 251), 4, 1);
                                }

                                DrawYen(g2, (int)(216 * scale), rowY + 30, WorkHanbaiKazu[InfoData[j]], 0, 1);
                                g2.DrawImage(imgInterface[13], 219 * scale, rowY - 195 + 225, 110, 10, 9, 10);
                                g2.SetColor(30, 30, 30);
                                // The rate is stored in tenths, so 123 shows as 12.3%. A rate of
                                // 0, or a work in its first week, shows the tallying text instead.
                                i = WorkHanbaiPer[InfoData[j]];
                                if (WorkHanbaiMode[InfoData[j]] == 3) {
                                    g2.DrawImage(imgInterface[0], 46 * scale, rowY - 195 + 222, 41, 178, (Jp()) ? 42 : 55, 13);
                                }
                                else {
                                    g2.DrawImage(imgInterface[0], 49 * scale, rowY - 195 + 222, (Jp()) ? 84 : 97, 178, 33, 13);
                                    // Unless the sales mode is 3, a stage thumbnail is picked
                                    // through ButaiGraph from the work's WorkButai value.
                                    g2.DrawImage(imgButai[ButaiGraph[WorkButai[InfoData[j]]]], 12 * scale, rowY + 6 + 10, 16, 20, 19, 16);
                                }
                                if (i == 0 || WorkHanbaiWeek[InfoData[j]] <= 1) {
                                    g2.DrawString(LF("10,+30,+2"), kairo.unity.util.Language.TranslateText("集計中", true), 122 * scale, rowY - 195 + 234 - 12, 4);
                                } else {
                                    g2.DrawString(LF(",+10,"), (i / 10) + "." + (i % 10) + "%", 92 * scale, rowY - 195 + 234 - 12);
                                }
                                DrawHero(g2, (int)(-2 * scale), rowY + 10, WorkHeroFace[InfoData[j]], WorkHeroBody[InfoData[j]]);
                            }
                            else if (InfoMode[j] == 3) {
                                // Shown when there is no production: the same profit sum as mode
                                // 0, plus brand, the second studio figure and the WorkMax count.
                                g2.SetColor(30, 30, 30);
                                g2.DrawString(LF("10,,"), kairo.unity.util.Language.TranslateText("現在の制作なし", true), 222 * scale, rowY + 45 - 37 + 12 - 12, 4);
                                g2.SetColor(30, 60, 255);
                                g2.DrawString(LF("10,,+1"), kairo.unity.util.Language.TranslateText("今期利益", true), 8 * scale, rowY + 45 - 37 + 11 - 12);
                                i = 0;
                                for (c = 0; c < SyusiList.Length; c++) {
                                    i += SyusiList[c][0][0];
                                    i -= SyusiList[c][1][0];
                                }
                                if (i >= 0) {
                                    g2.SetColor(30, 30, 30);
                                }
                                else {
                                    g2.SetColor(255, 30, 30);
                                }
                                g2.DrawString(LF("10,,+1"), YEN("万", i, true), 116 * scale, rowY + 45 - 37 + 11 - 12, 4);
                                g2.DrawImage(imgInterface[0], 7 * scale, rowY - 195 + 222, 41, 164, 41, 13);
                                g2.DrawImage(imgInterface[0], 86 * scale, rowY - 195 + 222, 83, 164, 38, 13);
                                g2.DrawImage(imgInterface[0], 163 * scale, rowY - 195 + 222, 122, 164, 32, 13);
                                g2.SetColor(30, 30, 30);
                                DrawYen(g2, (int)(69 * scale), rowY + 45 - 37 + 21, StudioBurando, 0, -1, 0);
                                DrawYen(g2, (int)(143 * scale), rowY + 45 - 37 + 21, StudioTimeido, 0, -1, 0);
                                g2.DrawString(LF("10,,+3"), LT("<0>作", WorkMax), 228 * scale, rowY + 45 - 37 + 12 + 18 - 12, 4);
                            }
                            else if (InfoMode[j] == 4) {
                                g2.SetColor(30, 30, 30);
                                g2.DrawImage(imgInterface[18], 28 * scale, rowY - 195 + 195 + 16, 0, 0, 14, 14);
                                g2.DrawString(LF("11,,+1"), kairo.unity.util.Language.TranslateText("放送中のアニメはありません", true), 127 * scale, rowY + 45 - 37 + 12 + 9 - 12, 2);
                            }
                            else if (InfoMode[j] == 5) {
                                g2.SetColor(30, 30, 30);
                                // Subcontract row: the job icon comes from SigotoIcon, and the
                                // reward is SigotoHousyu for the current AnimeDevSigoto.
                                g2.DrawImage(imgInterface[18], 6 * scale, rowY - 195 + 195 + 7, 0, 16 * SigotoIcon[AnimeDevSigoto], 14, 14);
                                g2.DrawString(LF("10,-4,+2"), kairo.unity.util.Language.TranslateText("下請け制作", true), 26 * scale, rowY - 195 + 195 + 20 - 12);
                                g2.SetColor(30, 60, 255);
                                g2.DrawString(LF("10,-1,+2"), kairo.unity.util.Language.TranslateText("報酬", true), 6 * scale, rowY - 195 + 195 + 20 + 18 - 12);
                                g2.DrawString(LF("10,,+2"), YEN(SigotoHousyu[AnimeDevSigoto]), 86 * scale, rowY - 195 + 195 + 20 + 18 - 12, 4);
                                c = 0;
                                // Only the parameters the contract requires get a row, and rows
                                // are packed with c. Each bar fills 56 pixels times the current
                                // value over the required value, so meeting the requirement fills
                                // it, and going past it keeps it full.
                                for (i = 0; i < 4; i++) {
                                    if (SigotoPara[AnimeDevSigoto][i] > 0) {
                                        g2.DrawImage(imgDataIcon2, 90 * scale, rowY - 195 + 195 + 5 + 18 * c, 21 * i, 0, 21, 17);
                                        g2.DrawImage(imgDataIcon, 135 * scale, rowY - 195 + 195 + 8 + 18 * c, 49, 0, 11, 11);
                                        DrawYen2(g2, (int)(134 * scale), rowY - 195 + 195 + 5 + 18 * c + 3, AnimeDevPara[i], 1, 1);
                                        DrawYen2(g2, (int)(166 * scale), rowY - 195 + 195 + 5 + 18 * c + 3, SigotoPara[AnimeDevSigoto][i], 1, 1);
                                        g2.DrawScaledImage(imgBar, 171 * scale, rowY - 195 + 195 + 9 + 18 * c, 56 * scale, 8, 0, 10, 56, 8);
                                        int wd = AnimeDevPara[i] * 56 / SigotoPara[AnimeDevSigoto][i];
                                        if (wd > 56) { wd = 56; }
                                        g2.DrawScaledImage(imgBar, 171 * scale, rowY - 195 + 195 + 9 + 18 * c, wd * scale, 8, 0, 18, wd, 8);
                                        g2.DrawImage(imgBar, 227 * scale, rowY - 195 + 195 + 9 + 18 * c, 0, 10, 1, 8);
                                        c++;
                                    }
                                }
                            }
                        }
                    }
                    g2.SetOrigin(0, 0);
                } // if (MainMode == 0)

                // Info
                if (InfoMode[InfoIndex] == 1 && InfoMoveTime == 0) {
                    g2.SetOrigin(sideSoftWidth, view_.GetGameHeight() - 240);
                    g2.ClearClip();
                    int o_x = 78;
                    int o_y = 178;
                    int dist = 45;
                    // Each of the four balloons counts down even outside MainMode 0, but it is
                    // drawn only in mode 0.
                    for (j = 0; j < 4; j++) {
                        if (AnimeDevParaFukiTime[j] > 0) {
                            AnimeDevParaFukiTime[j]--;
                            if (MainMode == 0) {
                                int wid = 31;
                                // Each balloon sits 45 pixels after the previous one and bobs 1
                                // pixel every 8 ticks. With wid 31, the left piece is 24 wide from
                                // o_x - 22, the right piece starts 23 in and overlaps it by 1, and
                                // the tail sits 2 pixels left of o_x, 16 lower.
                                g.DrawImage(imgMain, (o_x - (wid + 14) / 2 + dist * j) * scale, o_y + AnimeDevParaFukiTime[j] / 8 % 2, 47, 49, (wid + 16) / 2 + 1, 18);
                                g.DrawImage(imgMain, (o_x - (wid + 14) / 2 + dist * j + (wid + 14) - (wid + 14) / 2) * scale, o_y + AnimeDevParaFukiTime[j] / 8 % 2, 119 - (wid + 14) / 2, 49, (wid + 14) / 2, 18);
                                g.DrawImage(imgMain, (o_x - 2 + dist * j) * scale, o_y + 16 + AnimeDevParaFukiTime[j] / 8 % 2, 119, 49, 5, 5);
                                // The label glyph's source rectangle and x shift depend on Jp().
                                g.DrawImage(imgMain, (o_x + dist * j - 14 - (Jp() ? 0 : 6)) * scale, o_y + 6 + 19 * (j / 4) - 4 + AnimeDevParaFukiTime[j] / 8 % 2, 145, Jp() ? 19 : 20, Jp() ? 29 : 41, Jp() ? 14 : 12);
                            }
                        }
                    }
                } // if (InfoMode == 1 && InfoMoveTime == 0)

                // Stores this call's modes for the change checks on the next call. This runs only
                // when the try block finishes without an exception.
                ModeFormZenkai = ModeForm;
                MainModeZenkai = MainMode;
            }
            finally
            {
                // Runs even after an exception, ending the local coordinates before popping the
                // matrix, the reverse of how they were set up.
                if (isSideScale)
                {
                    g.EndLocalCoordination();
                    g.PopMatrix();
                }
            }
        }
    }
}
