using System;
using AlteRix.ALVORIAEntity;

namespace ZalmeRel.ALVORIAEntityForms
{
	public class FormEntityPropertyRRIIns : FormBaseEntity
	{
	}
}
