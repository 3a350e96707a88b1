namespace rentaLix.Views
{
    /// <summary>
    /// Wraps one child view and lets the user zoom it with a pinch and move it with a pan, keeping
    /// the child within fixed bounds.
    /// </summary>
    public class PanAndZoomContainer : Microsoft.Maui.Controls.ContentView
    {
        /// <summary>
        /// Translation at the start of the current pinch, pan included, used as its starting point.
        /// </summary>
        double xOffset;
        double yOffset;
        /// <summary>
        /// Translation at the start of the current pan, pinch included; each pan adds its running
        /// total to this value.
        /// </summary>
        double panX;
        double panY;
        double currentScale = 1;
        double startScale = 1;
        public PanAndZoomContainer()
        {
            PinchGestureRecognizer pinchRecognizer = new PinchGestureRecognizer();
            pinchRecognizer.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinchRecognizer);

            PanGestureRecognizer panRecognizer = new PanGestureRecognizer();
            panRecognizer.PanUpdated += PanGesture_PanUpdated;
            GestureRecognizers.Add(panRecognizer);
        }

        void PanGesture_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                // Start from the translation on screen, whatever pinch or pan left it there
                case GestureStatus.Started:
                    panX = this.Content.TranslationX;
                    panY = this.Content.TranslationY;
                    break;

                // Handle the pan
                case GestureStatus.Running:
                    // Translate and ensure we don't pan beyond the wrapped user interface element bounds.

                    var maxX = this.Content.Width;
                       
                    // The child may move up to one full width or height in either direction,
                    // whatever its current scale.
                    var minX = -this.Content.Width;

                    var minY = -this.Content.Height;
                    var maxY = this.Content.Height;
                    // TotalX and TotalY count from the start of this gesture, so they are added to
                    // the stored pan and not to the current translation.
                    this.Content.TranslationX = Math.Clamp(panX + e.TotalX, minX, maxX);
                    this.Content.TranslationY = Math.Clamp(panY + e.TotalY, minY, maxY);
                    break;

                // Store the translation applied during the pan
                case GestureStatus.Completed:
                    panX = this.Content.TranslationX;
                    panY = this.Content.TranslationY;
                    break;
            }
            this.InvalidateMeasure();

        }

        /// <summary>
        /// Scales about the pinch point, never below 1, and keeps the child pinned so no gap shows
        /// at the left or top edge.
        /// </summary>
        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Started)
            {
                // Store the current scale factor applied to the wrapped user interface element,
                // and zero the components for the center point of the translate transform.
                startScale = this.Content.Scale;
                xOffset = this.Content.TranslationX;
                yOffset = this.Content.TranslationY;
                // With the anchor at the top-left corner, the translation alone keeps the pinch
                // point under the fingers.
                this.Content.AnchorX = 0;
                this.Content.AnchorY = 0;
            }
            if (e.Status == GestureStatus.Running)
            {
                // Calculate the scale factor to be applied.
                currentScale += (e.Scale - 1) * startScale;
                // Scale never drops below 1, so the child can never become smaller than the
                // container.
                currentScale = Math.Max(1, currentScale);
                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the X pixel coordinate.
                var renderedX = this.Content.X + xOffset;
                // Turns the stored offset into a fraction of the container, so it can be taken
                // away from ScaleOrigin, which is also a fraction.
                var deltaX = renderedX / this.Width;
                var deltaWidth = this.Width / (this.Content.Width * startScale);
                // Example: with a 400-wide container, a 400-wide child and startScale 2,
                // deltaWidth is 0.5, so a screen fraction of 0.6 becomes 0.3 of the child.
                var originX = (e.ScaleOrigin.X - deltaX) * deltaWidth;

                // The ScaleOrigin is in relative coordinates to the wrapped user interface element,
                // so get the Y pixel coordinate.
                var renderedY = this.Content.Y + yOffset;
                var deltaY = renderedY / this.Height;
                var deltaHeight = this.Height / (this.Content.Height * startScale);
                var originY = (e.ScaleOrigin.Y - deltaY) * deltaHeight;

                // Calculate the transformed element pixel coordinates.
                var targetX = xOffset - (originX * this.Content.Width) * (currentScale - startScale);
                var targetY = yOffset - (originY * this.Content.Height) * (currentScale - startScale);

                // Translate and ensure we don't pan beyond the wrapped user interface element bounds.
                this.Content.TranslationX = Math.Clamp(targetX, -this.Content.Width * (currentScale - 1), 0);
                this.Content.TranslationY = Math.Clamp(targetY, -this.Content.Height * (currentScale - 1), 0);

                // Apply scale factor
                this.Content.Scale = currentScale;
                this.InvalidateMeasure();
            }
            if (e.Status == GestureStatus.Completed)
            {
                // Store the translation delta's of the wrapped user interface element.
                xOffset = this.Content.TranslationX;
                yOffset = this.Content.TranslationY;
            }
        }
    }

}
