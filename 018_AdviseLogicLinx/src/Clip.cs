/*
 * Plain settable data holder that GetClip fills from a CSharpLinx clip's essence, resolution and
 * slow-motion flag, and returns as IClip.
 */
using System;
using Advise.Core.Logic.Services;
using CSharpLinx;
using Essence = Advise.Core.Logic.Services.EEssence;
using Resolution = Advise.Core.Logic.Services.EResolution;

namespace Advise.Logic.Linx
{
    public class Clip : IClip
    {
        public EEssence Essence { get; set; }
        public EResolution Resolution { get; set; }
        public Boolean? IsSlowMotion { get; set; }
    }
}
