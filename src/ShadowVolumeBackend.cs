/// <summary>
/// Four shadow volume backends: stencil buffer or alpha channel, each with a reduced variant.
/// </summary>
public enum ShadowVolumeBackend {
	StencilBuffer = 0,
	StencilBufferNoTwoSided = 1,
	AlphaChannel = 2,
	AlphaChannelNoBlendOp = 3,
}
