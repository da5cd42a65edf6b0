/*
 * Manages the photo, sketch, fingerprint and attached-file (xfile) tabs of the GIS editor form.
 * Attachment buttons sit in panels whose Tag equals pp. Each button's Tag holds a buttgisinfo with
 * type and caption, and its Text holds the attached file's leaf name. Clicking a button switches
 * to the matching tab and writes its caption into that tab's combo box. Changing a combo box finds
 * the button again and hands it to a maintain_* method. Capture and browse handlers write a file
 * into the per-type folder, store its leaf name on the last clicked button and call the matching
 * Present* method. View handlers resolve a caption back to a full path and open it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.Drawing;
using Microsoft.WindowsCE.Forms;
using PMWDwrap;
using GalsaNor;
using PEFolders;
using TagLibLight;
using penmapcore.net;

namespace galnevex
{
    public partial class GIS_Editor : GalsaNor.AAForm
    {
        #region Track_Associated_Xfiles

        /// <summary>
        /// Empty buttons start attachment; filled buttons redisplay. An empty button (when
        /// nocomboresponse is false) opens a file picker, brings the chosen file into Folder_Xfiles
        /// and shows it. A button with text shows its file, but only if that file still exists in
        /// Folder_Xfiles.
        /// </summary>
        private void maintain_xfile_page(object sender)
        {
            Button b = (Button)sender;
            // lastxfilebut must point at b before the rename loop below, because that loop writes
            // each new candidate name through lastxfilebut.
            lastxfilebut = b;
            if (b.Text == "" && !nocomboresponse)
            {
                // The form is dropped from topmost so the file dialog can appear above it; every
                // branch sets it back afterwards.
                TopMost = false;
                FileDialogResult fdr = intface.OpenDialog(PEFolders.PE_folders.Folder_MyDocuments, AATools.GetTrText("_Filter34"), 0);
                DialogResult res = fdr.Dialogresult;
                if (res == DialogResult.OK)
                {
                    // Only the leaf name is kept on the button; the full path is always rebuilt
                    // from Folder_Xfiles when the file is used.
                    string fnm = SafePath.GetFileName(fdr.FileName);
                    b.Text = fnm;
                    try
                    {
                        // A case-insensitive prefix test: a file already under Folder_Xfiles is
                        // used where it is and is not copied again.
                        if (!fdr.FileName.ToLower().StartsWith(PE_folders.Folder_Xfiles.ToLower()))
                        {
                            string fn = PE_folders.Folder_Xfiles + "\\" + fnm;
                            // Existing files are never overwritten. NextCopyName is applied
                            // repeatedly until the name is free, and the button text follows each
                            // step so it ends up naming the copy actually made.
                            while (File.Exists(fn))
                            {
                                fnm = NextCopyName(fnm);
                                lastxfilebut.Text = fnm;
                                fn = PE_folders.Folder_Xfiles + "\\" + fnm;
                            }
                            File.Copy(fdr.FileName, fn);		//keep data pack segregated
                        }
                    }
                    catch { }
                    TopMost = true;
                    PresentXfile(fnm);
                    BringToFront();
                }
                else
                {
                    // On cancel the xfile view is given an empty name.
                    PresentXfile("");
                    BringToFront();
                }
                TopMost = true;
            }
            else
            {
                // Filled button: the stored leaf name is joined to Folder_Xfiles, and nothing
                // happens if that file is gone.
                string fn = PE_folders.Folder_Xfiles + "\\" + b.Text;
                if (File.Exists(fn))
                {
                    PresentXfile(b.Text);
                    BringToFront();
                }
            }
        }

        /// <summary>
        /// Draws photo_img at its own pixel size from the top-left corner, on a white background,
        /// through a device context handle rather than through Graphics.
        /// </summary>
        private void canvas_Paint(object sender, PaintEventArgs e)
        {
            // Painting is skipped once the form is disposed or the application is shutting down,
            // so no images are touched then.
            if (base.IsDisposed || SOL_global.InShutdown)
                return;
            e.Graphics.Clear(Color.White);
            if (photo_img != null)
            {
                ImageInfo img_info;
                photo_img.GetImageInfo(out img_info);
                // The destination rectangle is the image's own size, so the photo is not scaled to
                // fit the canvas.
                Rectangle rImg = new Rectangle(0, 0, (int)img_info.Width, (int)img_info.Height);
                // The HDC borrowed from Graphics must be released before Graphics is used again,
                // hence the Draw call sits between GetHdc and ReleaseHdc.
                IntPtr hdc = e.Graphics.GetHdc();
                photo_img.Draw(hdc, ref rImg, IntPtr.Zero);
                e.Graphics.ReleaseHdc(hdc);
            }
        }

        /// <summary>
        /// Scales sketch_img to fit inside canvas_sk, keeping its aspect ratio and anchoring it at
        /// the top-left corner.
        /// </summary>
        private void canvas_sk_Paint(object sender, PaintEventArgs e)
        {
            if (base.IsDisposed || SOL_global.InShutdown)
                return;
            if (sketch_img != null)
            {

                int iwid = sketch_img.Width;
                int ihig = sketch_img.Height;
                int canvwid = canvas_sk.Width;
                int canvhig = canvas_sk.Height;
                // Each ratio says how many image pixels fall on one canvas pixel along that axis;
                // the larger ratio is the axis that must be shrunk most.
                double iswid = (double)iwid / (double)canvwid;
                double ishig = (double)ihig / (double)canvhig;

                Rectangle rDest = new Rectangle();
                // Example: an 800x600 image on a 200x200 canvas gives iswid 4 and ishig 3. Width
                // wins, so the destination is 200 wide and 600/4 = 150 high. Smaller images are
                // enlarged the same way.
                if (iswid > ishig)
                {
                    rDest.X = 0;
                    rDest.Y = 0;
                    rDest.Width = canvwid;
                    rDest.Height = (int)(ihig / iswid);
                }
                else
                {
                    rDest.X = 0;
                    rDest.Y = 0;
                    // Height-bound case: the height fills the canvas and the width is scaled by
                    // the same ratio. The result is truncated to a whole pixel.
                    rDest.Width = (int)(iwid / ishig);
                    rDest.Height = canvhig;
                }

                // The whole source bitmap is used and DrawImage stretches it into rDest.
                Rectangle rSource = new Rectangle(0, 0, sketch_img.Width, sketch_img.Height);
                e.Graphics.DrawImage(sketch_img, rDest, rSource, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Same top-left aspect-fit drawing as canvas_sk_Paint, applied to fprint_img on canvas_fp.
        /// </summary>
        private void canvas_fp_Paint(object sender, PaintEventArgs e)
        {
            if (base.IsDisposed || SOL_global.InShutdown)
                return;

            if (fprint_img != null)
            {
                int iwid = fprint_img.Width;
                int ihig = fprint_img.Height;
                int canvwid = canvas_fp.Width;
                int canvhig = canvas_fp.Height;
                double iswid = (double)iwid / (double)canvwid;
                double ishig = (double)ihig / (double)canvhig;

                Rectangle rDest = new Rectangle();
                if (iswid > ishig)
                {
                    rDest.X = 0;
                    rDest.Y = 0;
                    rDest.Width = canvwid;
                    rDest.Height = (int)(ihig / iswid);
                }
                else
                {
                    rDest.X = 0;
                    rDest.Y = 0;
                    rDest.Width = (int)(iwid / ishig);
                    rDest.Height = canvhig;
                }

                Rectangle rSource = new Rectangle(0, 0, fprint_img.Width, fprint_img.Height);
                e.Graphics.DrawImage(fprint_img, rDest, rSource, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Draws XF_img at its native size through an HDC, like canvas_Paint does for photos.
        /// </summary>
        private void canvas_XF_Paint(object sender, PaintEventArgs e)
        {
            if (base.IsDisposed || SOL_global.InShutdown)
                return;
            e.Graphics.Clear(Color.White);

            if (XF_img != null)
            {
                ImageInfo img_info;
                XF_img.GetImageInfo(out img_info);
                Rectangle rImg = new Rectangle(0, 0, (int)img_info.Width, (int)img_info.Height);
                IntPtr hdc = e.Graphics.GetHdc();
                XF_img.Draw(hdc, ref rImg, IntPtr.Zero);
                e.Graphics.ReleaseHdc(hdc);
            }
        }

        /// <summary>
        /// Shows the image tab for a photo button and records that button as the target for later
        /// captures.
        /// </summary>
        private void button_photo_Click(object sender, EventArgs e)
        {
            // hide the input panel
            try { inputPanel1.Enabled = false; } catch { }
            tabControl1.SelectedIndex = tabIndexImage;
            // Invalidate then Update repaints the tab control at once, before the combo box text
            // changes.
            tabControl1.Invalidate();
            tabControl1.Update();
            Button b = (Button)sender;
            // The button's Tag must be a buttgisinfo; its caption is what the combo box handlers
            // later match on.
            buttgisinfo info = (buttgisinfo)b.Tag;
            lastphotobut = b;
            comboBox_imglist.Text = info.caption;
        }

        /// <summary>
        /// Sketch counterpart of button_photo_Click: selects the sketch tab, remembers the button
        /// in lastsketchbut and shows its caption.
        /// </summary>
        private void button_sketch_Click(object sender, EventArgs e)
        {
            tabControl1.SelectedIndex = tabIndexSketch;
            tabControl1.Invalidate();
            tabControl1.Update();
            Button b = (Button)sender;
            buttgisinfo info = (buttgisinfo)b.Tag;
            lastsketchbut = b;
            comboBox_sketchlist.Text = info.caption;
        }

        /// <summary>
        /// Selects the fingerprint tab and shows the button's caption. Unlike the photo and sketch
        /// handlers, it does not set lastfprintbut here.
        /// </summary>
        private void button_fingerprint_Click(object sender, EventArgs e)
        {
            tabControl1.SelectedIndex = tabIndexFp;
            tabControl1.Invalidate();
            tabControl1.Update();
            Button b = (Button)sender;
            buttgisinfo info = (buttgisinfo)b.Tag;
            comboBox_fprint.Text = info.caption;
        }

        /// <summary>
        /// Selects the xfile tab and sets lastxfilebut, the button that button_XFbrowse_Click
        /// renames.
        /// </summary>
        private void button_xfile_Click(object sender, EventArgs e)
        {
            tabControl1.SelectedIndex = tabIndexXF;
            tabControl1.Invalidate();
            tabControl1.Update();
            Button b = (Button)sender;
            buttgisinfo info = (buttgisinfo)b.Tag;
            lastxfilebut = b;
            comboBox_XFlist.Text = info.caption;
        }

        // ── Visual Mapper entry points ───────────────────────────────────────
        void button_Capture_Click(object sender, EventArgs e)
        {
            // Captures a photo for lastphotobut with form_camera, saving under Folder_Photos with
            // a leaf name built from the "PH_" prefix. Nothing happens when no photo button has
            // been chosen yet.
            if (TryVisualMapper(VisualMapperCaptureMode.Photo, lastphotobut))
                return;
            bool mustClose = false;
            if (lastphotobut != null)
            {
                DialogResult res = DialogResult.Cancel;
                string fnm = "";
                fnm = primitives.captureleafname("PH_");
                form_camera cam = new form_camera(fnm, PE_folders.Folder_Photos);
                TopMost = false;
                cam.TopMost = true;
                // When the camera finished during construction, its result is read from
                // DialogResult directly. The form is then closed explicitly at the end, since no
                // dialog call ran.
                if (cam.hasactivated)
                {
                    // camera already finished while being created
                    res = cam.DialogResult;
                    mustClose = true;
                }
                else
                    res = cam.Show_Dialog();

                // Two ways count as a capture: a confirmed dialog, or an unconfirmed one whose
                // expected .jpg file exists in the target directory. In both, the button gets the
                // leaf name, the position is added to the image and the photo is shown.
                if (res == DialogResult.OK)
                {
                    lastphotobut.Text = SafePath.GetFileName(cam.FileName);
                    TopMost = true;
                    AddPositionToImage(cam.FileName);
                    PresentPhoto(lastphotobut.Text);
                    BringToFront();
                }
                else if (File.Exists(cam.TargetDirectory + "\\" + cam.TargetFileName + ".jpg"))
                {
                    // picture was stored even though the dialog was not confirmed
                    lastphotobut.Text = SafePath.GetFileName(cam.TargetFileName + ".jpg");
                    TopMost = true;
                    AddPositionToImage(cam.FileName);
                    PresentPhoto(lastphotobut.Text);
                    BringToFront();
                }
                if (mustClose)
                {
                    try { cam.Close(); } catch { }
                }
                // Topmost is restored on every path, including a cancelled capture with no file.
                TopMost = true;
            }
        }

        /// <summary>
        /// Captures a sketch for lastsketchbut with form_sketch into Folder_Sketches, using the
        /// "SK_" prefix.
        /// </summary>
        void button_Capturesketch_Click(object sender, EventArgs e)
        {
            if (!TryVisualMapper(VisualMapperCaptureMode.Sketch, lastsketchbut) && lastsketchbut != null)
            {
                string fnm = "";
                fnm = primitives.captureleafname("SK_");
                form_sketch sk = new form_sketch(fnm, PE_folders.Folder_Sketches, sketchmode.sket);
                TopMost = false;
                sk.TopMost = true;
                // Only a confirmed sketch changes the button text and gets a position added to its
                // file.
                if (sk.Show_Dialog() == DialogResult.OK)
                {
                    lastsketchbut.Text = SafePath.GetFileName(sk.FileName);
                    AddPositionToImage(sk.FileName);
                }
                TopMost = true;
                // PresentSketch runs even after a cancel, showing whatever file the button already
                // named.
                PresentSketch(lastsketchbut.Text);
                BringToFront();
            }
        }

        /// <summary>
        /// Browse button on the xfile tab: the same pick, copy and rename steps as
        /// maintain_xfile_page, but always aimed at lastxfilebut. There is no empty-button or
        /// nocomboresponse check.
        /// </summary>
        void button_XFbrowse_Click(object sender, EventArgs e)
        {
            FileDialogResult fdr = intface.OpenDialog(PEFolders.PE_folders.Folder_MyDocuments, AATools.GetTrText("_Filter34"), 0);
            DialogResult res = fdr.Dialogresult;
            if (res == DialogResult.OK)
            {
                string fnm = SafePath.GetFileName(fdr.FileName);
                lastxfilebut.Text = fnm;
                try
                {
                    // Files outside Folder_Xfiles are copied in under a free name. The loop
                    // rewrites lastxfilebut.Text until NextCopyName gives a name with no existing
                    // file.
                    if (!fdr.FileName.ToLower().StartsWith(PE_folders.Folder_Xfiles.ToLower()))
                    {
                        string fn = PE_folders.Folder_Xfiles + "\\" + fnm;
                        while (File.Exists(fn))
                        {
                            fnm = NextCopyName(fnm);
                            lastxfilebut.Text = fnm;
                            fn = PE_folders.Folder_Xfiles + "\\" + fnm;
                        }
                        File.Copy(fdr.FileName, fn);
                    }
                }
                catch { }
                TopMost = true;
                PresentXfile(fnm);
                BringToFront();
                // The early return skips the cancel path, which only restores topmost and raises
                // the form.
                return;
            }
            TopMost = true;
            BringToFront();
        }

        /// <summary>
        /// Capture modes handed to the Visual Mapper.
        /// </summary>
        private enum VisualMapperCaptureMode
        {
            /// <summary>
            /// Photo and Sketch are the two modes the capture handlers pass in; no fingerprint mode
            /// exists.
            /// </summary>
            Photo,
            Sketch
        }

        /// <summary>
        /// Visual Mapper functions are deactivated in this release.
        /// </summary>
        private bool TryVisualMapper(VisualMapperCaptureMode mode, object sender)
        {
            // Returning false makes both callers fall through to their built-in camera and sketch
            // forms.
            return false;
        }

        /// <summary>
        /// Captures a fingerprint for lastfprintbut with form_fingerprint into Folder_Fingerprint,
        /// using the "FP_" prefix. TopMost is left unchanged here.
        /// </summary>
        void button_Capturefp_Click(object sender, EventArgs e)
        {
            {
                if (lastfprintbut != null)
                {
                    string fnm = "";
                    fnm = primitives.captureleafname("FP_");
                    form_fingerprint fp = new form_fingerprint(fnm, PE_folders.Folder_Fingerprint, sketchmode.nosket);
                    if (fp.Show_Dialog() == DialogResult.OK)
                    {
                        lastfprintbut.Text = SafePath.GetFileName(fp.FileName);
                        AddPositionToImage(fp.FileName);
                    }
                    // else we can retrieve the existing image regardless
                    PresentFingerprint(lastfprintbut.Text);
                    BringToFront();
                }
            }
        }

        /// <summary>
        /// Opens the photo whose caption is selected on the image tab, using the shell's default
        /// handler for its file type.
        /// </summary>
        void button_View_Click(object sender, EventArgs e)
        {
            // scan current tab to find corresponding photo name
            string want = (string)comboBox_imglist.SelectedItem;
            // With nothing selected, the first list entry is used; with an empty list, want stays
            // null and nothing matches.
            if (string.IsNullOrEmpty(want) && comboBox_imglist.Items.Count > 0)
                want = (string)comboBox_imglist.Items[0];
            string found = "";
            // Every tab page is searched, not just the current one. Only direct children whose
            // type is exactly Panel and whose Tag equals pp are examined.
            foreach (TabPage tp in tabControl1.TabPages)
            {
                foreach (Control c in tp.Controls)
                {
                    if ((c.GetType()).ToString() == "System.Windows.Forms.Panel")
                    {
                        Panel p = (Panel)c;
                        // match panel to tag
                        if (pp == (string)p.Tag)
                        {
                            foreach (Control tb in p.Controls)
                            {
                                if (tb != null)
                                {
                                    // Child controls are cast to buttgisinfo from their Tag, so
                                    // every child of a matching panel must carry one or a null
                                    // Tag.
                                    buttgisinfo bi = (buttgisinfo)tb.Tag;
                                    if (bi != null && bi.caption == want && tb.Text != "")
                                    {
                                        // The loop does not stop at the first hit, so with
                                        // duplicate captions the last matching button with a file
                                        // name wins.
                                        found = PE_folders.Folder_Photos + "\\" + tb.Text;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (found != "")
            {
                TopMost = false;              // allow external viewer to cover screen
                // Shell execution lets the device pick the viewer from the file extension. A
                // failed start is ignored.
                Process p = new Process();
                p.StartInfo.FileName = found;
                p.StartInfo.UseShellExecute = true;
                try
                {
                    p.Start();
                }
                catch (Exception)
                {
                    // ignore
                }
            }
        }

        /// <summary>
        /// Sketch version of button_View_Click, building the path from Folder_Sketches. When
        /// nothing is selected it does not fall back to the first entry.
        /// </summary>
        void button_Viewsketch_Click(object sender, EventArgs e)
        {
            string want = (string)comboBox_sketchlist.SelectedItem;
            string found = "";
            foreach (TabPage tp in tabControl1.TabPages)
            {
                foreach (Control c in tp.Controls)
                {
                    if ((c.GetType()).ToString() == "System.Windows.Forms.Panel")
                    {
                        Panel p = (Panel)c;
                        if (pp == (string)p.Tag)
                        {
                            foreach (Control tb in p.Controls)
                            {
                                if (tb != null)
                                {
                                    buttgisinfo bi = (buttgisinfo)tb.Tag;
                                    if (bi != null && bi.caption == want && tb.Text != "")
                                    {
                                        found = PE_folders.Folder_Sketches + "\\" + tb.Text;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (found != "")
            {
                TopMost = false;
                Process p = new Process();
                p.StartInfo.FileName = found;
                p.StartInfo.UseShellExecute = true;
                try
                {
                    p.Start();
                }
                catch (Exception)
                {
                    // ignore
                }
            }
        }

        /// <summary>
        /// Finds the selected fingerprint the same way, but shows it in the in-app form_viewimage
        /// modally rather than in an external program.
        /// </summary>
        void button_Viewfp_Click(object sender, EventArgs e)
        {
            string want = (string)comboBox_fprint.SelectedItem;
            string found = "";
            foreach (TabPage tp in tabControl1.TabPages)
            {
                foreach (Control c in tp.Controls)
                {
                    if ((c.GetType()).ToString() == "System.Windows.Forms.Panel")
                    {
                        Panel p = (Panel)c;
                        if (pp == (string)p.Tag)
                        {
                            foreach (Control tb in p.Controls)
                            {
                                if (tb != null)
                                {
                                    buttgisinfo bi = (buttgisinfo)tb.Tag;
                                    if (bi != null && bi.caption == want && tb.Text != "")
                                    {
                                        found = PE_folders.Folder_Fingerprint + "\\" + tb.Text;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (found != "")
            {
                form_viewimage vi = new form_viewimage(found);
                vi.Show_Dialog();
                // cleanup is called once the modal viewer returns and before the form is brought
                // back to front.
                vi.cleanup();
            }
            BringToFront();
        }

        /// <summary>
        /// Opens the selected attached file from Folder_Xfiles with the shell, falling back to the
        /// first list entry like button_View_Click.
        /// </summary>
        void button_XFview_Click(object sender, EventArgs e)
        {
            // scan current tab to find corresponding xfile name
            string want = (string)comboBox_XFlist.SelectedItem;
            if (string.IsNullOrEmpty(want) && comboBox_XFlist.Items.Count > 0)
                want = (string)comboBox_XFlist.Items[0];
            string found = "";
            foreach (TabPage tp in tabControl1.TabPages)
            {
                foreach (Control c in tp.Controls)
                {
                    if ((c.GetType()).ToString() == "System.Windows.Forms.Panel")
                    {
                        Panel p = (Panel)c;
                        // match panel to tag
                        if (pp == (string)p.Tag)
                        {
                            foreach (Control tb in p.Controls)
                            {
                                if (tb != null)
                                {
                                    buttgisinfo bi = (buttgisinfo)tb.Tag;
                                    if (bi != null && bi.caption == want && tb.Text != "")
                                    {
                                        found = PE_folders.Folder_Xfiles + "\\" + tb.Text;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (found != "")
            {
                TopMost = false;              // allow external viewer to cover screen
                Process p = new Process();
                p.StartInfo.FileName = found;
                p.StartInfo.UseShellExecute = true;
                try
                {
                    p.Start();
                }
                catch (Exception)
                {
                    // ignore
                }
            }
        }

        #endregion

        /// <summary>
        /// Maps the caption now in comboBox_imglist back to its photo button and passes that button
        /// to maintain_photo_page.
        /// </summary>
        private void comboBox_imglist_SelectedIndexChanged(object sender, EventArgs e)
        {
            // search the current tab page for a panel named with the tag
            string caption = comboBox_imglist.Text;
            foreach (TabPage tp in tabControl1.TabPages)
            {
                foreach (Control c in tp.Controls)
                {
                    if ((c.GetType()).ToString() == "System.Windows.Forms.Panel")
                    {
                        Panel p = (Panel)c;
                        // match panel to tag
                        if (pp == (string)p.Tag)
                        {
                            foreach (Control tb in p.Controls)
                            {
                                // Buttons without a Tag are skipped. Unlike the View handlers,
                                // this also checks the buttgisinfo type, so a sketch with the same
                                // caption is not picked.
                                if (tb != null && tb.Tag != null)
                                {
                                    buttgisinfo bi = (buttgisinfo)tb.Tag;
                                    if (bi.gistype == GIScontroltype.photo && bi.caption == caption)
                                    {
                                        maintain_photo_page(tb);
                                        // Returns after the first match, so later buttons with the
                                        // same caption are never reached.
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sketch version: the first button of type sketch with the combo caption goes to
        /// maintain_sketch_page.
        /// </summary>
        private void comboBox_sketchlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            string caption = comboBox_sketchlist.Text;
            foreach (TabPage tp in tabControl1.TabPages)
            {
                foreach (Control c in tp.Controls)
                {
                    if ((c.GetType()).ToString() == "System.Windows.Forms.Panel")
                    {
                        Panel p = (Panel)c;
                        if (pp == (string)p.Tag)
                        {
                            foreach (Control tb in p.Controls)
                            {
                                if (tb != null && tb.Tag != null)
                                {
                                    buttgisinfo bi = (buttgisinfo)tb.Tag;
                                    if (bi.gistype == GIScontroltype.sketch && bi.caption == caption)
                                    {
                                        maintain_sketch_page(tb);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fingerprint version: the first fingerprint-type button with the combo caption goes to
        /// maintain_fprint_page.
        /// </summary>
        private void comboBox_fprint_SelectedIndexChanged(object sender, EventArgs e)
        {
            string caption = comboBox_fprint.Text;
            foreach (TabPage tp in tabControl1.TabPages)
            {
                foreach (Control c in tp.Controls)
                {
                    if ((c.GetType()).ToString() == "System.Windows.Forms.Panel")
                    {
                        Panel p = (Panel)c;
                        if (pp == (string)p.Tag)
                        {
                            foreach (Control tb in p.Controls)
                            {
                                if (tb != null && tb.Tag != null)
                                {
                                    buttgisinfo bi = (buttgisinfo)tb.Tag;
                                    if (bi.gistype == GIScontroltype.fingerprint && bi.caption == caption)
                                    {
                                        maintain_fprint_page(tb);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Xfile version: the first file-type button with the combo caption goes to
        /// maintain_xfile_page. That method may then open the file picker if the button is empty.
        /// </summary>
        private void comboBox_XFlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            string caption = comboBox_XFlist.Text;
            foreach (TabPage tp in tabControl1.TabPages)
            {
                foreach (Control c in tp.Controls)
                {
                    if ((c.GetType()).ToString() == "System.Windows.Forms.Panel")
                    {
                        Panel p = (Panel)c;
                        if (pp == (string)p.Tag)
                        {
                            foreach (Control tb in p.Controls)
                            {
                                if (tb != null && tb.Tag != null)
                                {
                                    buttgisinfo bi = (buttgisinfo)tb.Tag;
                                    if (bi.gistype == GIScontroltype.file && bi.caption == caption)
                                    {
                                        maintain_xfile_page(tb);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
