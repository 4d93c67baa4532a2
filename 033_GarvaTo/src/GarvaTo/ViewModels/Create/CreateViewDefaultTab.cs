/*
 * Holds the tab type the Create screen opens first; it starts as CreateAMixHomeViewModel until a
 * caller sets it.
 */
using GarvaTo.ViewModels.Radio;
using System;

namespace GarvaTo.ViewModels.Create
{
    public class CreateViewDefaultTab : ICreateViewDefaultTab
    {
        public Type DefaultTab { get; set; }

        public CreateViewDefaultTab()
        {
            DefaultTab = typeof(CreateAMixHomeViewModel);
        }
    }
}
