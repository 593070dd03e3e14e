/*
 * Keeps one off-screen render target per layer so that a slow-to-draw layer is redrawn only when
 * it changes and is otherwise drawn by blitting the stored image. Initialize must run before any
 * layer is cached, because each new cache takes its graphics device from the static state.
 * UpdateLayer re-renders a stale cache through ApplyRenderTarget, which switches the sprite batch
 * to the cache and back. DrawLayer then draws the stored image offset by the current scroll
 * position.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renrorio.Graphics
{
    /// <summary>
    /// A cache for layers that take a long time to render.
    /// </summary>
    static class LayerCacheManager
    {
        // Development switch
        public const bool UseLayerCaching = true;

        // Static Data
        public static Screen Screen;                                            // The active screen
        public static SpriteBatch SpriteBatch;                                  // The active sprite batch
        public static GraphicsDevice GraphicsDevice;                            // The delayed graphics device
        public static ILayerScrollProvider ScrollProvider;                      // The provider of  the scroll position

        /// <summary>
        /// Keyed by layer; each entry owns a render target that only Flush disposes.
        /// </summary>
        public static readonly Dictionary<IRenderableLayer, CachedLayer> Layers
            = new Dictionary<IRenderableLayer, CachedLayer>();

        /// <summary>
        /// The device is taken from the sprite batch, so both always refer to the same device.
        /// </summary>
        public static void Initialize(Screen screen, SpriteBatch spriteBatch)
        {
            Screen = screen;
            SpriteBatch = spriteBatch;
            GraphicsDevice = spriteBatch.GraphicsDevice;
        }

        /// <summary>
        /// Frees every render target and empties the dictionary, so the next Get for any layer
        /// builds a new, invalid cache.
        /// </summary>
        public static void Flush()
        {
            foreach (var layer in Layers.Values)
                layer.Dispose();
            Layers.Clear();
        }

        /// <summary>
        /// Re-renders the layer's cache only if its change token has moved or it has never been
        /// drawn.
        /// </summary>
        public static void UpdateLayer(IRenderableLayer layer)
        {
            var scroll = ScrollProvider.ScrollPosition;
            var cached = Get(layer);
            cached.Validate(scroll);
        }

        /// <summary>
        /// Creates and stores a cache on first request, so UpdateLayer and DrawLayer never see a
        /// missing entry.
        /// </summary>
        public static CachedLayer Get(IRenderableLayer layer)
        {
            CachedLayer cached;
            if (!Layers.TryGetValue(layer, out cached))
                cached = Layers[layer] = new CachedLayer(layer);
            return cached;
        }

        /// <summary>
        /// Scrolling by (32, 16) draws the cache at (-32, -16), moving the image opposite to the
        /// scroll.
        /// </summary>
        internal static void DrawLayer(IRenderableLayer layer)
        {
            if (ScrollProvider == null)
                throw new InvalidOperationException();

            var scroll = ScrollProvider.ScrollPosition;
            var cached = Get(layer);
            SpriteBatch.Draw(cached.Cache, new Vector2(-scroll.X, -scroll.Y), Color.White);
        }
    }

    /// <summary>
    /// Pairs a layer with its rendered image and the change token that image was drawn from.
    /// </summary>
    class CachedLayer : IDisposable
    {
        public readonly IRenderableLayer Layer;
        public readonly RenderTarget2D Cache;
        /// <summary>
        /// Starts at zero with IsValid false, so the first Validate always renders.
        /// </summary>
        public int CachedChangeToken;
        public bool IsValid;

        public CachedLayer(IRenderableLayer layer)
        {
            Layer = layer;

            int width, height;
            layer.GetSize(out width, out height);
            // A layer of size 10 by 6 gets a 192 by 128 target, (10+2)*16 by (6+2)*16.
            Cache = new RenderTarget2D(LayerCacheManager.GraphicsDevice, (width + 2) * 16, (height + 2) * 16);

            IsValid = false;
        }

        public void Validate(Point scrollPosition)
        {
            // A token mismatch marks the cache stale even if it was previously valid.
            if (CachedChangeToken != Layer.ChangeToken)
                IsValid = false;
            if (IsValid)
                return;

            // Preserve and apply an empty buffer.
            var graphicsDevice = LayerCacheManager.GraphicsDevice;
            // Ends the current sprite batch, so Validate must run while the batch is begun.
            var applyTarget = ApplyRenderTarget.Temporarily(graphicsDevice, LayerCacheManager.SpriteBatch, Cache);
            graphicsDevice.Clear(Color.Transparent);

            // Draw the layer
            int width, height;
            Layer.GetSize(out width, out height);

            // Covers the same width+2 by height+2 span the cache was sized for.
            Layer.Draw(LayerCacheManager.SpriteBatch, new Point(0, 0), new Point(width + 2, height + 2));

            applyTarget.Restore();
            // Recorded only after drawing and restoring, so a throw during drawing leaves the
            // cache stale.
            CachedChangeToken = Layer.ChangeToken;
            IsValid = true;
        }

        public void Dispose()
        {
            // Only the render target is released; the layer itself is not disposed.
            Cache.Dispose();
        }
    }

    /// <summary>
    /// Temporarily assumes control of graphics device and sprite batch.
    /// </summary>
    struct ApplyRenderTarget
    {
        GraphicsDevice GraphicsDevice;
        SpriteBatch SpriteBatch;
        Rectangle OldViewport;
        /// <summary>
        /// Captured before switching, so Restore can rebind the previous target.
        /// </summary>
        RenderTargetBinding[] OldRenderTargets;

        public static ApplyRenderTarget Temporarily(
            GraphicsDevice graphicsDevice, 
            SpriteBatch spriteBatch, 
            RenderTarget2D renderTarget)
        {
            // Saved before any change so Restore can put the old bounds back.
            var oldViewport = graphicsDevice.Viewport;
            var result = new ApplyRenderTarget
            {
                GraphicsDevice = graphicsDevice,
                SpriteBatch = spriteBatch,
                OldViewport = oldViewport.Bounds,
                OldRenderTargets = graphicsDevice.GetRenderTargets()
            };

            // End the sprite batch
            spriteBatch.End();

            // Set the render target
            graphicsDevice.SetRenderTarget(renderTarget);

            // Set the new viewport
            oldViewport.X = oldViewport.Y = 0;
            oldViewport.Width = renderTarget.Width;
            oldViewport.Height = renderTarget.Height;

            // Start the sprite batch
            SoulcasterGame.BeginSpriteBatch(spriteBatch);

            return result;
        }

        /// <summary>
        /// Restore the graphic device and sprite batch as best it can.
        /// </summary>
        public void Restore()
        {
            // End the sprite batch
            SpriteBatch.End();

            // Restore the render target
            if (OldRenderTargets != null && OldRenderTargets.Length > 0)
                GraphicsDevice.SetRenderTarget(OldRenderTargets[0].RenderTarget as RenderTarget2D);
            else
                GraphicsDevice.SetRenderTarget(null);

            // Restore the viewport
            var viewport = GraphicsDevice.Viewport;
            // Copies the saved bounds into the device's current viewport and reassigns it, since
            // Viewport is a value type.
            viewport.X = OldViewport.X;
            viewport.Y = OldViewport.Y;
            viewport.Width = OldViewport.Width;
            viewport.Height = OldViewport.Height;
            GraphicsDevice.Viewport = viewport;

            // Start the sprite batch
            SoulcasterGame.BeginSpriteBatch(SpriteBatch);
        }
    }
}
