/*
 * Callbacks a view exposes for cancel, confirm and close actions.
 */
using System;

namespace CommonRegister.ViewModels
{
    internal interface IViewFace
    {
        Action Cancel { get; set; }
        Action Sure { get; set; }
        Action Close { get; set; }
    }
}
