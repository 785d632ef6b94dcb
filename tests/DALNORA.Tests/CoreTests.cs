using System;
using Xunit;

namespace DALNORA.Tests
{
	public class CoreTests
	{
	}
}
