/*
 * Lists the kinds of lesion description that IDescription.Type reports, numbered implicitly in
 * declaration order.
 */
namespace AI.Common
{
    /// <summary>
    /// Kind of an ultrasound description.
    /// </summary>
    public enum EnumDescriptionType
    {
        /// <summary>
        /// Calcifications is 0, and each later name is one more, up to ThyroidShape at 18;
        /// inserting a name renumbers every name after it.
        /// </summary>
        Calcifications,
        CarotidInnerDiameter,
        CarotidIntimaMediaThickness,
        CarotidRateOfStenosis,
        EchoPattern,
        LesionBoundary,
        LesionSize,
        LiverBoundary,
        LiverEchoTexture,
        LiverShape,
        Margin,
        Orientation,
        QlaqueEchoPattern,
        QlaqueLocation,
        Shape,
        ThyroidEchoPattern,
        ThyroidEchogenicFoci,
        ThyroidMargin,
        ThyroidShape
    }
}
