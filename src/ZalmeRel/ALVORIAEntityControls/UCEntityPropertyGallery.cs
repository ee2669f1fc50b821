using System;
using AlteRix.ALVORIAEntity;

namespace ZalmeRel.ALVORIAEntityControls
{
	public class UCEntityPropertyGallery : UCEntityBase
	{
	}
}
